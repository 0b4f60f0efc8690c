// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using Abp.Domain.Services;

namespace Abp.Application.Editions
{
    public class AbpEditionManager : IDomainService
    {
    }
}

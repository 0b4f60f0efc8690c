/*
 * ABP's edition manager used as it is, under this application's own type.
 */
using Abp.Application.Editions;

namespace IXDELOR.ERV.Editions
{
    public class EditionManager : AbpEditionManager
    {
    }
}

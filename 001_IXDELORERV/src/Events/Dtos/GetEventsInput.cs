/*
 * Takes no filters; GetEvents returns every event whatever is passed.
 */
using Abp.Application.Services.Dto;
using IXDELOR.ERV.Localization.SourceFiles;
using System.ComponentModel.DataAnnotations;

namespace IXDELOR.ERV.Events.Dtos
{
    public class GetEventsInput
    {
    }
}

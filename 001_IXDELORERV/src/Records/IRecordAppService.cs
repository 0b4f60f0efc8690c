/*
 * Declares the synchronous record service contract: search, fetch one record by int id, create,
 * update and download.
 */
using Abp.Application.Services;
using IXDELOR.ERV.Records.Dtos;

namespace IXDELOR.ERV.Records
{
    public interface IRecordAppService : IApplicationService
    {
        SearchRecordsOutput SearchRecords(SearchRecordsInput input);

        RecordDto GetRecord(int id);
        
        /// <summary>
        /// Create and Update take the same input type.
        /// </summary>
        void Create(CreateUpdateRecordInput input);

        void Update(CreateUpdateRecordInput input);
        
        void DownloadRecords(DownloadRecordsInput input);
    }
}

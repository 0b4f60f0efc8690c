using System;
using System.Collections.Generic;
using System.Linq;
using Abp.Application.Services.Dto;
using Abp.Auditing;
using Abp.Collections.Extensions;
using Abp.Domain.Repositories;
using IXDELOR.ERV.Authorization.Roles;
using IXDELOR.ERV.AuditLogs.Dtos;
using IXDELOR.ERV.AuditLogs.Strategies;
using IXDELOR.ERV.Authorization.Users;

namespace IXDELOR.ERV.AuditLogs
{
    /// <summary>
    /// Audit log app service implementation for searching and viewing.
    /// </summary>
    public class AuditLogAppService : ERVAppServiceBase, IAuditLogAppService
    {
        private readonly IRepository<AuditLog, long> _auditRepository;
        private readonly IRepository<User, long> _userRepository;

        public AuditLogAppService(IRepository<AuditLog, long> auditRepository, IRepository<User, long> userRepository)
        {
            _auditRepository = auditRepository;
            _userRepository = userRepository;
        }

        /// <summary>
        /// Picks the newest DownloadRecords call on DeviceAppService with an empty exception;
        /// returns whatever the mapper yields for null when none exists.
        /// </summary>
        public AuditLogDto GetLastSuccesfulRecordDownloadLog()
        {
            var auditLog = _auditRepository.GetAll()
                .Where(a => a.ServiceName.Contains("DeviceAppService") &&
                            a.MethodName.Contains("DownloadRecords") &&
                            string.IsNullOrWhiteSpace(a.Exception))
                .OrderByDescending(a => a.ExecutionTime)
                .FirstOrDefault();

            return ObjectMapper.Map<AuditLogDto>(auditLog);
        }

        public SearchUserActionOutput SearchUserActions(SearchUserActionInput input)
        {
            // Create and update entries count only when their parameters name a key field;
            // employee deletes must mention deviceId. The names are camelCase, as the audit log
            // writes them, since SQLite compares them case-sensitively. Failed calls and anonymous
            // calls are excluded.
            var auditLogsAsQueryable = _auditRepository.GetAll().Where(a =>
                ((a.ServiceName.Contains("DevicesController") && 
                    ((a.MethodName.Contains(UserActionAuditLogMethodNames.DeviceCreate) && a.Parameters.Contains("ipAddress"))
                    || (a.MethodName.Contains(UserActionAuditLogMethodNames.DeviceUpdate) && a.Parameters.Contains("ipAddress"))
                    || (a.MethodName.Contains(UserActionAuditLogMethodNames.DeviceDelete))))
                || (a.ServiceName.Contains("EmployeesController") && 
                    ((a.MethodName.Contains(UserActionAuditLogMethodNames.EmployeeCreate) && a.Parameters.Contains("nameAndSurname"))
                    || (a.MethodName.Contains(UserActionAuditLogMethodNames.EmployeeUpdate) && a.Parameters.Contains("nameAndSurname"))
                    || (a.MethodName.Contains(UserActionAuditLogMethodNames.EmployeeDelete) && a.Parameters.Contains("deviceId"))))
                || (a.ServiceName.Contains("RecordsController") && 
                    ((a.MethodName.Contains(UserActionAuditLogMethodNames.RecordCreate) && a.Parameters.Contains("employeeId"))
                    || (a.MethodName.Contains(UserActionAuditLogMethodNames.RecordUpdate) && a.Parameters.Contains("employeeId")))))
                && string.IsNullOrEmpty(a.Exception)
                && a.UserId.HasValue);

            // Counted before the user and date filters, so it is the total of all matching
            // actions.
            int allUserActionsCount = auditLogsAsQueryable.Count();

            
            if(input.UserId.HasValue)
            {
                auditLogsAsQueryable = auditLogsAsQueryable.Where(a => a.UserId == input.UserId);
            }

            if (input.BeginningDate.HasValue)
            {
                // Both bounds compare whole dates, so an entry on the ending day is included at
                // any hour.
                auditLogsAsQueryable = auditLogsAsQueryable.Where(a => a.ExecutionTime.Date >= input.BeginningDate.Value.Date);
            }

            if (input.EndingDate.HasValue)
            {
                auditLogsAsQueryable = auditLogsAsQueryable.Where(a => a.ExecutionTime.Date <= input.EndingDate.Value.Date);
            }
            
            int filteredUserActionsCount = auditLogsAsQueryable.Count();

            string orderPropertyName = string.Empty;

            // Only Date has a property of its own; the other columns are worded from the entry, so
            // they are ordered by its ExecutionTime too.
            switch (input.OrderColumn)
            {
                case UserActionSearchOrderColumn.Date:
                default:
                    orderPropertyName = nameof(AuditLog.ExecutionTime);
                    break;
            }

            // Ordering reflects over the entity, which EF Core cannot translate into SQL, so the
            // filtered rows are ordered and paged in memory.
            auditLogsAsQueryable = auditLogsAsQueryable.ToList().AsQueryable();

            if (input.IsOrderAscending)
            {
                auditLogsAsQueryable = auditLogsAsQueryable.OrderBy(a => a.GetType().GetProperty(orderPropertyName).GetValue(a));
            }
            else
            {
                auditLogsAsQueryable = auditLogsAsQueryable.OrderByDescending(a => a.GetType().GetProperty(orderPropertyName).GetValue(a));
            }

            // Skip takes PageNumber as a count of rows to skip, not pages.
            List<AuditLog> auditLogs = auditLogsAsQueryable
                .Skip(input.PageNumber)
                .Take(input.PageLength)
                .ToList();

            // Every user is loaded once so each row's name lookup stays in memory; an entry of a
            // user deleted since has no name.
            List<User> users = _userRepository.GetAllList();

            var userActions = new List<UserActionDto>();
            foreach (var log in auditLogs)
            {
                var userAction = new UserActionDto
                {
                    Date = log.ExecutionTime,
                    User = users.FirstOrDefault(u => u.Id == log.UserId.Value)?.UserName
                };

                // The service name decides how Action and Details are worded.
                UserActionSettingStrategyFactory.Create(log.ServiceName).SetFromAuditLog(userAction, log);

                userActions.Add(userAction);
            }

            return new SearchUserActionOutput 
            {
                UserActions = userActions,
                AllUserActionsCount = allUserActionsCount,
                FilteredUserActionsCount = filteredUserActionsCount
            };
        }
    }
}

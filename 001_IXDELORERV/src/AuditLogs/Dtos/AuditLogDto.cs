/*
 * Carries the fields of an ABP AuditLog entity to the application layer; the AutoMapFrom attribute
 * lets AutoMapper fill each property from the AuditLog property of the same name, with Id
 * inherited from EntityDto.
 */
using System;
using Abp.Application.Services.Dto;
using Abp.Auditing;
using Abp.AutoMapper;

namespace IXDELOR.ERV.AuditLogs.Dtos
{
    [AutoMapFrom(typeof(AuditLog))]
    public class AuditLogDto : EntityDto
    {
        public string BrowserInfo { get; set; }

        public string ClientIpAddress { get; set; }

        public string ClientName { get; set; }

        public string CustomData { get; set; }

        public string Exception { get; set; }

        /// <summary>
        /// How long the audited call ran, which ABP records in milliseconds.
        /// </summary>
        public int ExecutionDuration { get; set; }

        public DateTime ExecutionTime { get; set; }

        public int? ImpersonatorTenantId { get; set; }

        public long? ImpersonatorUserId { get; set; }

        public string MethodName { get; set; }

        public string Parameters { get; set; }

        public string ServiceName { get; set; }

        public int? TenantId { get; set; }

        public long? UserId { get; set; }
    }
}

// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Threading.Tasks;
using System.Transactions;
using Abp.Dependency;
using Abp.Domain.Entities;
using Abp.Domain.Repositories;
using Abp.Domain.Uow;

namespace Abp.Auditing
{
    /// <summary>One audited call (table AbpAuditLogs).</summary>
    [Table("AbpAuditLogs")]
    public class AuditLog : Entity<long>, IMayHaveTenant
    {
        public virtual int? TenantId { get; set; }
        public virtual long? UserId { get; set; }
        public virtual string ServiceName { get; set; }
        public virtual string MethodName { get; set; }
        public virtual string Parameters { get; set; }
        public virtual string ReturnValue { get; set; }
        public virtual DateTime ExecutionTime { get; set; }
        public virtual int ExecutionDuration { get; set; }
        public virtual string ClientIpAddress { get; set; }
        public virtual string ClientName { get; set; }
        public virtual string BrowserInfo { get; set; }
        public virtual string Exception { get; set; }
        public virtual long? ImpersonatorUserId { get; set; }
        public virtual int? ImpersonatorTenantId { get; set; }
        public virtual string CustomData { get; set; }

        /// <summary>
        /// This stub cuts no value to a column length. ABP truncates strings such as the service
        /// and method names, parameters and exception text to fixed maxima, while here a long value
        /// reaches the database unchanged.
        /// </summary>
        public static AuditLog CreateFromAuditInfo(AuditInfo auditInfo)
        {
            return new AuditLog
            {
                TenantId = auditInfo.TenantId,
                UserId = auditInfo.UserId,
                ServiceName = auditInfo.ServiceName,
                MethodName = auditInfo.MethodName,
                Parameters = auditInfo.Parameters,
                ReturnValue = auditInfo.ReturnValue,
                ExecutionTime = auditInfo.ExecutionTime,
                ExecutionDuration = auditInfo.ExecutionDuration,
                ClientIpAddress = auditInfo.ClientIpAddress,
                ClientName = auditInfo.ClientName,
                BrowserInfo = auditInfo.BrowserInfo,
                Exception = auditInfo.Exception?.ToString(),
                ImpersonatorUserId = auditInfo.ImpersonatorUserId,
                ImpersonatorTenantId = auditInfo.ImpersonatorTenantId,
                CustomData = auditInfo.CustomData
            };
        }
    }

    /// <summary>Saves audit entries as AuditLog rows in a unit of work of their own (replaces SimpleLogAuditingStore).</summary>
    public class AuditingStore : IAuditingStore, ITransientDependency
    {
        private readonly IRepository<AuditLog, long> _auditLogRepository;
        private readonly IUnitOfWorkManager _unitOfWorkManager;

        public AuditingStore(IRepository<AuditLog, long> auditLogRepository, IUnitOfWorkManager unitOfWorkManager)
        {
            _auditLogRepository = auditLogRepository;
            _unitOfWorkManager = unitOfWorkManager;
        }

        public virtual async Task SaveAsync(AuditInfo auditInfo)
        {
            using (var uow = _unitOfWorkManager.Begin(TransactionScopeOption.Suppress))
            {
                await _auditLogRepository.InsertAsync(AuditLog.CreateFromAuditInfo(auditInfo));
                await uow.CompleteAsync();
            }
        }

        public virtual void Save(AuditInfo auditInfo)
        {
            using (var uow = _unitOfWorkManager.Begin(TransactionScopeOption.Suppress))
            {
                _auditLogRepository.Insert(AuditLog.CreateFromAuditInfo(auditInfo));
                uow.Complete();
            }
        }
    }
}

// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Threading.Tasks;
using Abp.Dependency;
using Abp.Domain.Entities;
using Abp.Domain.Entities.Auditing;
using Abp.Domain.Repositories;
using Abp.Domain.Uow;

namespace Abp.Configuration
{
    /// <summary>A stored setting value (table AbpSettings): application (no tenant, no user), tenant or user level.</summary>
    [Table("AbpSettings")]
    public class Setting : AuditedEntity<long>, IMayHaveTenant
    {
        public Setting()
        {
        }

        public Setting(int? tenantId, long? userId, string name, string value)
        {
            TenantId = tenantId;
            UserId = userId;
            Name = name;
            Value = value;
        }

        public virtual int? TenantId { get; set; }
        public virtual long? UserId { get; set; }
        public virtual string Name { get; set; }
        public virtual string Value { get; set; }
    }

    /// <summary>ISettingStore over Setting rows (replaces DefaultConfigSettingStore); ABP's SettingManager caches on top.</summary>
    public class SettingStore : ISettingStore, ITransientDependency
    {
        private readonly IRepository<Setting, long> _settingRepository;
        private readonly IUnitOfWorkManager _unitOfWorkManager;

        public SettingStore(IRepository<Setting, long> settingRepository, IUnitOfWorkManager unitOfWorkManager)
        {
            _settingRepository = settingRepository;
            _unitOfWorkManager = unitOfWorkManager;
        }

        /// <summary>
        /// This stub reads rows through the ambient data filters. ABP's own store switches the unit
        /// of work to the given tenant and turns off the MayHaveTenant filter before querying. Here
        /// a host-level lookup (tenantId null) made inside a tenant's unit of work may therefore
        /// miss rows. The synchronous GetAllList below has the same limit.
        /// </summary>
        public virtual Task<List<SettingInfo>> GetAllListAsync(int? tenantId, long? userId)
        {
            return _unitOfWorkManager.WithUnitOfWorkAsync(async () =>
                (await _settingRepository.GetAllListAsync(s => s.TenantId == tenantId && s.UserId == userId)).Select(ToInfo).ToList());
        }

        public virtual List<SettingInfo> GetAllList(int? tenantId, long? userId)
        {
            return _unitOfWorkManager.WithUnitOfWork(() =>
                _settingRepository.GetAllList(s => s.TenantId == tenantId && s.UserId == userId).Select(ToInfo).ToList());
        }

        public virtual Task<SettingInfo> GetSettingOrNullAsync(int? tenantId, long? userId, string name)
        {
            return _unitOfWorkManager.WithUnitOfWorkAsync(async () =>
                ToInfo(await _settingRepository.FirstOrDefaultAsync(s => s.TenantId == tenantId && s.UserId == userId && s.Name == name)));
        }

        public virtual SettingInfo GetSettingOrNull(int? tenantId, long? userId, string name)
        {
            return _unitOfWorkManager.WithUnitOfWork(() =>
                ToInfo(_settingRepository.FirstOrDefault(s => s.TenantId == tenantId && s.UserId == userId && s.Name == name)));
        }

        public virtual Task CreateAsync(SettingInfo setting)
        {
            return _unitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                await _settingRepository.InsertAsync(new Setting(setting.TenantId, setting.UserId, setting.Name, setting.Value));
                await _unitOfWorkManager.Current.SaveChangesAsync();
            });
        }

        public virtual void Create(SettingInfo setting)
        {
            _unitOfWorkManager.WithUnitOfWork(() =>
            {
                _settingRepository.Insert(new Setting(setting.TenantId, setting.UserId, setting.Name, setting.Value));
                _unitOfWorkManager.Current.SaveChanges();
            });
        }

        public virtual Task UpdateAsync(SettingInfo setting)
        {
            return _unitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                var row = await _settingRepository.FirstOrDefaultAsync(s => s.TenantId == setting.TenantId && s.UserId == setting.UserId && s.Name == setting.Name);
                if (row != null)
                {
                    row.Value = setting.Value;
                    await _settingRepository.UpdateAsync(row);
                    await _unitOfWorkManager.Current.SaveChangesAsync();
                }
            });
        }

        public virtual void Update(SettingInfo setting)
        {
            _unitOfWorkManager.WithUnitOfWork(() =>
            {
                var row = _settingRepository.FirstOrDefault(s => s.TenantId == setting.TenantId && s.UserId == setting.UserId && s.Name == setting.Name);
                if (row != null)
                {
                    row.Value = setting.Value;
                    _settingRepository.Update(row);
                    _unitOfWorkManager.Current.SaveChanges();
                }
            });
        }

        public virtual Task DeleteAsync(SettingInfo setting)
        {
            return _unitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                await _settingRepository.DeleteAsync(s => s.TenantId == setting.TenantId && s.UserId == setting.UserId && s.Name == setting.Name);
                await _unitOfWorkManager.Current.SaveChangesAsync();
            });
        }

        public virtual void Delete(SettingInfo setting)
        {
            _unitOfWorkManager.WithUnitOfWork(() =>
            {
                _settingRepository.Delete(s => s.TenantId == setting.TenantId && s.UserId == setting.UserId && s.Name == setting.Name);
                _unitOfWorkManager.Current.SaveChanges();
            });
        }

        private static SettingInfo ToInfo(Setting setting)
        {
            return setting == null ? null : new SettingInfo(setting.TenantId, setting.UserId, setting.Name, setting.Value);
        }
    }
}

/*
 * Registers the application layer as an ABP module that starts after the core, Entity Framework
 * and AutoMapper modules. PreInitialize adds hand-written AutoMapper maps for types whose
 * collections need special handling. Initialize registers this assembly's classes by convention.
 * PostInitialize runs after every module has initialized and hands the device-record download
 * worker to the background worker manager.
 */
using System.Linq;
using Abp.AutoMapper;
using Abp.Modules;
using Abp.Reflection.Extensions;
using Abp.Threading.BackgroundWorkers;
using IXDELOR.ERV.Authorization.Roles;
using IXDELOR.ERV.Authorization.Users;
using IXDELOR.ERV.Devices.Workers;
using IXDELOR.ERV.EntityFrameworkCore;
using IXDELOR.ERV.Roles.Dto;
using IXDELOR.ERV.Shifts;
using IXDELOR.ERV.Shifts.Dtos;
using IXDELOR.ERV.Users.Dto;

namespace IXDELOR.ERV
{
    [DependsOn(
        typeof(ERVCoreModule),
        typeof(ERVEntityFrameworkModule),
        typeof(AbpAutoMapperModule))]
    public class ERVApplicationModule : AbpModule
    {
        public override void PreInitialize()
        {
            // Roles and users carry their permissions, roles and departments as rows; the services
            // set those themselves, so the maps leave them out.
            Configuration.Modules.AbpAutoMapper().Configurators.Add(config =>
            {
                // The ignore rules hold in both directions, so mapping a RoleDto onto an existing
                // Role keeps its stored permissions untouched.
                config.CreateMap<Role, RoleDto>().ForMember(d => d.Permissions, o => o.Ignore());
                config.CreateMap<RoleDto, Role>().ForMember(r => r.Permissions, o => o.Ignore());
                config.CreateMap<CreateRoleDto, Role>().ForMember(r => r.Permissions, o => o.Ignore());
                config.CreateMap<CreateUpdateUserDto, User>()
                    .ForMember(u => u.Roles, o => o.Ignore())
                    .ForMember(u => u.UserRoleDepartments, o => o.Ignore());
                // A shift group's shifts are its link rows: ids for the form, names for the list.
                config.CreateMap<ShiftGroup, ShiftGroupDto>()
                    .ForMember(d => d.ShiftIds, o => o.MapFrom(g => g.ShiftGroupShifts.Select(s => s.ShiftId)));
                // Joins shift names with a comma and a space, so shifts named Early and Late list
                // as "Early, Late". Each link row's Shift must be available when mapping, or
                // reading its Name fails.
                config.CreateMap<ShiftGroup, ShiftGroupListDto>()
                    .ForMember(d => d.Shifts, o => o.MapFrom(g => string.Join(", ", g.ShiftGroupShifts.Select(s => s.Shift.Name))));
            });
        }

        public override void Initialize()
        {
            IocManager.RegisterAssemblyByConvention(typeof(ERVApplicationModule).GetAssembly());
        }

        public override void PostInitialize()
        {
            // The worker is resolved here, after all modules have registered their services, so
            // its dependencies can be resolved.
            IocManager.Resolve<IBackgroundWorkerManager>().Add(IocManager.Resolve<DownloadDeviceRecordsWorker>());
        }
    }
}

using System;
using Abp.Application.Services.Dto;
using Abp.AutoMapper;
using IXDELOR.ERV.Authorization.Users;

namespace IXDELOR.ERV.Users.Dto
{
    /// <summary>
    /// A user as listed; RoleNames holds the normalized names of the user's roles.
    /// </summary>
    [AutoMapFrom(typeof(User))]
    public class UserDto : EntityDto<long>
    {
        public string UserName { get; set; }

        public string Name { get; set; }

        public string Surname { get; set; }

        public string EmailAddress { get; set; }

        public bool IsActive { get; set; }

        public DateTime CreationTime { get; set; }

        public string[] RoleNames { get; set; }
    }
}

/*
 * The signed-in user as the client sees it, mapped from User: a long id, name, surname, user name
 * and e-mail address.
 */
using Abp.Application.Services.Dto;
using Abp.AutoMapper;
using IXDELOR.ERV.Authorization.Users;

namespace IXDELOR.ERV.Sessions.Dto
{
    [AutoMapFrom(typeof(User))]
    public class UserLoginInfoDto : EntityDto<long>
    {
        public string Name { get; set; }

        public string Surname { get; set; }

        public string UserName { get; set; }

        public string EmailAddress { get; set; }
    }
}

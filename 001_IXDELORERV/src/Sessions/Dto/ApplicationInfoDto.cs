/*
 * Describes the running application: its version string and release date.
 */
using System;

namespace IXDELOR.ERV.Sessions.Dto
{
    public class ApplicationInfoDto
    {
        public string Version { get; set; }

        public DateTime ReleaseDate { get; set; }
    }
}

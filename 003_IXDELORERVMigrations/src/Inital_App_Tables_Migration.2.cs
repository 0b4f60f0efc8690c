using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using IXDELOR.ERV.EntityFrameworkCore;

namespace IXDELOR.ERV.Migrations
{
    public partial class Inital_App_Tables_Migration : Migration
    {
    }
}

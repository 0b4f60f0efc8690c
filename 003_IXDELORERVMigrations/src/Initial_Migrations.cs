using IXDELOR.ERV.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace IXDELOR.ERV.Migrations
{
    [DbContext(typeof(ERVDbContext))]
    [Migration("20170424115119_Initial_Migrations")]
    public partial class Initial_Migrations : Migration
    {
    }
}

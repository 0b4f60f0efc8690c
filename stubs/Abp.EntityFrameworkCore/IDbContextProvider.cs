// Stands in for the unserved package Abp.EntityFrameworkCore (written from the project's needs).
using Microsoft.EntityFrameworkCore;

namespace Abp.EntityFrameworkCore
{
    /// <summary>Hands out the DbContext of the current unit of work.</summary>
    public interface IDbContextProvider<out TDbContext>
        where TDbContext : DbContext
    {
        TDbContext GetDbContext();
    }
}

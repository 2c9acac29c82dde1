using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using CYVITIX.DialplanPostgres;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20240108080104_IsPersonAccount")]
    public partial class IsPersonAccount : Migration
    {
    }
}

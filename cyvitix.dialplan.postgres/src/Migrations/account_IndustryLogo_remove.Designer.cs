using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20230801112535_account_IndustryLogo_remove")]
    public partial class account_IndustryLogo_remove : Migration
    {
    }
}

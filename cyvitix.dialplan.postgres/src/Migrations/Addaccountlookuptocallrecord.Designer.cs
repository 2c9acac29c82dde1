using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using CYVITIX.DialplanPostgres;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20240328095357_Add account lookup to callrecord")]
    public partial class Addaccountlookuptocallrecord : Migration
    {
    }
}

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using CYVITIX.DialplanPostgres.Context;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20230731183452_accountCustomFields")]
    public partial class accountCustomFields : Migration { }
}

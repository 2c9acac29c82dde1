using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20230726055626_note")]
    public partial class note : Migration
    {
    }
}

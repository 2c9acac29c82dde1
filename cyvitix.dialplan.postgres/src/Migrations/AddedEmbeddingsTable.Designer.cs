using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using CYVITIX.DialplanPostgres;

namespace CYVITIX.DialplanPostgres.Migrations
{
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20250526130445_AddedEmbeddingsTable")]
    public partial class AddedEmbeddingsTable : Migration
    {
        public AddedEmbeddingsTable()
        {
        }
    }
}

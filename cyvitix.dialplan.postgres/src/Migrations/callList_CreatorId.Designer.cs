using Microsoft.EntityFrameworkCore.Migrations;
using CYVITIX.DialplanPostgres;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    public partial class callList_CreatorId : Migration
    {
    }
}

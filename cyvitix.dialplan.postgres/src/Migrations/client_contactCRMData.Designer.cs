namespace CYVITIX.DialplanPostgres.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

[DbContext(typeof(DialplanDbContext))]
[Migration("20230724115707_client_contactCRMData")]
public partial class client_contactCRMData : Migration
{
}

using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable


namespace CYVITIX.DialplanPostgres.Migrations;

/// <inheritdoc />
public partial class sip_user_connexcs : Migration
{
}

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

namespace CYVITIX.DialplanPostgres.Migrations;

/// <inheritdoc />
public partial class callRecord_Note : Migration
{
}

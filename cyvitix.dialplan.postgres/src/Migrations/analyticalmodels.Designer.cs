using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace CYVITIX.DialplanPostgres.Migrations;

public partial class analyticalmodels : Migration
{
   
}

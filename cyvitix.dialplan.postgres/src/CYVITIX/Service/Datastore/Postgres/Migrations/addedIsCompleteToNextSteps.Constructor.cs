/*
 * Gives this partial Entity Framework Core migration class an explicit public parameterless
 * constructor whose body is empty.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using CYVITIX.DialplanPostgres;

#nullable disable

namespace CYVITIX.Service.Datastore.Postgres.Migrations
{
    public partial class addedIsCompleteToNextSteps : Migration
    {
        public addedIsCompleteToNextSteps()
        {
        }
    }
}

using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    public partial class callRecords_sms_email_merge : Migration
    {
    }
}

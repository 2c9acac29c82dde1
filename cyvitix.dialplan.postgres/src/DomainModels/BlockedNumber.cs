/*
 * A tenant-scoped record that gives a name and description to a list of number strings, with
 * Entity's id, audit and soft-delete fields.
 */
using CYVITIX.DialplanPostgres.BaseEntities;
using System.ComponentModel.DataAnnotations.Schema;

namespace CYVITIX.DialplanPostgres.DomainModels
{
    public class BlockedNumber: Entity
    {
        public string? Name { get; set; }
        public string? Description { get; set; }
        public List<string> Numbers { get; set; } = new List<string>();
    }
}

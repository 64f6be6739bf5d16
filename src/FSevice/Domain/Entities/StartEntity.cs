/*
 * Carries a pair of long values, from and to, together.
 */
using System.Linq;

namespace FSevice.Domain.Entities
{
    public class StartEntity
    {
        public long from { get; set; }
        public long to { get; set; }
    }
}

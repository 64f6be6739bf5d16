using System;

namespace FService.Domain.Utils
{
    public class Util
    {
        /// <summary>
        /// Unix seconds to local time.
        /// </summary>
        public DateTime UnixTimestampToDateTime(long unixTime)
        {
            return DateTimeOffset.FromUnixTimeSeconds(unixTime).LocalDateTime;
        }
    }
}

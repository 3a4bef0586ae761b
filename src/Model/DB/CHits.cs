/*
 * Extends the hit table with a query for hits that started more than LOG_HOURS hours ago, returned
 * as a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OnlineLog.Model.DB
{
    public static class CHits
    {
        public static List<THit> GetOldHits(this System.Data.Entity.DbSet<THit> Hits)
        {
            // With the default 24 hours and a call at noon, every hit whose start is before noon
            // yesterday is returned.
            var del = DateTime.Now.AddHours(-Main.main.settings.LOG_HOURS_LAZY.Value);
            return Hits.Where(x => x.f_dt < del).ToList();
        }
    }
}

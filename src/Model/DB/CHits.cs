using System;
using System.Collections.Generic;
using System.Linq;

namespace OnlineLog.Model.DB
{
    public static class CHits
    {
        public static List<THit> GetOldHits(this System.Data.Entity.DbSet<THit> Hits)
        {
            List<THit> res;
            {
                var del = DateTime.Now.AddHours(-Main.main.settings.LOG_HOURS_LAZY.Value);
                res = Hits.Where(x => x.f_dt < del).ToList();
            }
            return res;
        }
    }
}

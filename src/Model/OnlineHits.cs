/*
 * Tracks hits still in progress by their uniq number. It ends and drops them when the server
 * reports an end or the connection closes, and re-sends them to the views on each work tick.
 */
using OnlineLog.Model.DB;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace OnlineLog.Model
{
    public class OnlineHits
    {
        readonly Dictionary<long, THit> cache = new Dictionary<long, THit>();

        // Окончание хита
        public void HitEnd(long uniq) 
        {
            THit hit;
            if(cache.TryGetValue(uniq, out hit))
            {
                hit.End();
                // An unknown uniq is ignored, so a repeated end message does nothing.
                cache.Remove(hit.f_uniq);
            }
        }

        public void AddHit(THit hit)
        {
            cache.Add(hit.f_uniq, hit);
        }

        public void UpdateUIAll()
        {
            cache.ToList().ForEach(x=>Main.main.events.ICmdHitUpdate(x.Value));
        }

        public void CloseAll()
        {
            cache.ToList().ForEach(x => x.Value.End());
            cache.Clear();
        }
    }
}

/*
 * Represents one site visit in the hit table. The three-argument constructor stamps the start
 * time, calls Insert, caches the hit as open, announces it to the views and may raise an alarm.
 * End stamps the finish time and announces the update. The NotMapped properties format the columns
 * for the list view.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace OnlineLog.Model.DB
{
    //THIT
    [Table("hit")]
    public class THit : BaseID
    {
        [Column("dt")]
        public DateTime f_dt { get; set; }
        [Column("dt_end")]
        public DateTime? f_dt_end { get; set; }

        [Column("url")]
        public string f_url { get; set; }
        [Column("referrer")]
        public string f_referrer { get; set; }

        [Column("uniq")]
        public long f_uniq { get; set; }

        public THit() 
        {
        }

        public THit(long uniq, string url, string refferer) 
        {
            this.f_dt = DateTime.Now;
            this.f_uniq = uniq;
            this.f_url = url;
            this.f_referrer = refferer;
            Insert();
            // AddHit keys the cache by f_uniq, and Dictionary.Add throws when that uniq is already
            // open, so a repeated new message fails here after Insert.
            model.onlineHits.AddHit(this);

            events.ICmdHitNew(this);

            // The alarm runs if sound or popup is enabled, and CreateAlarm then checks each option
            // separately.
            if(model.settings.INFO_SOUND_LAZY.Value || model.settings.INFO_POPUP_LAZY.Value)
            {
                Main.main.CreateAlarm(Descr());
            }
        }

        public void End()
        {
            // The hit stays in the open cache here; OnlineHits.HitEnd and CloseAll remove it.
            f_dt_end = DateTime.Now;
            events.ICmdHitUpdate(this);
        }
        public string Descr() 
        {
            // Url and referrer are HTML-encoded before they go into the markup, and a null
            // referrer leaves out the From row.
            return string.Format("<table style='font-size:12px;'><tr><td style='width:50px'>{0}</td><td>{1}</td></tr>{2}</table><div>&nbsp;</div>",
                Csgl.Ext.ExtDateTime.To_HHMMSS(f_dt),
                System.Net.WebUtility.HtmlEncode(f_url),
                (f_referrer == null?"":"<tr><td>From</td><td>"+System.Net.WebUtility.HtmlEncode(f_referrer)+"</td></tr>")
                );
        }

        // OLV представление таблицы	
        [NotMapped]
        public string OLVDT { get => Csgl.Ext.ExtDateTime.To_YYYYMMDD_HHMMSS(f_dt); }
        [NotMapped]
        public string OLVStatus 
        { 
            get
            {
                // An ended hit shows its total duration, so 12:00:00 to 12:05:30 gives 5 minutes
                // 30 seconds. An open hit shows "on - " plus the time elapsed so far, which grows
                // each time the view refreshes.
                if (f_dt_end.HasValue)
                {
                    return Csgl.Ext.ExtDateTime.To_DDHHMMSS(f_dt_end.Value-f_dt);
                }
                else return "on - " + Csgl.Ext.ExtDateTime.To_DDHHMMSS(DateTime.Now - f_dt); 
            }
        }
        [NotMapped]
        public string OLVUrl { get => f_url; }
        [NotMapped]
        public string OLVReferrer { get => f_referrer; }

    }
}

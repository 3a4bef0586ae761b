/*
 * Lists hits in a details view, one row per hit, with the hit object kept in the row's Tag. The
 * constructor reads stored hits in ascending time order and inserts each one at index 0, so the
 * newest ends up on top. Hits that arrive later also go to the top. Updates and removals find
 * their rows by matching the Tag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using OnlineLog.Model.DB;

namespace OnlineLog.View
{
    // Hits: time, status, url, referrer; the newest at the top
    public class HitsPane : DockContentBase
    {
        readonly ListView list = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true };

        public HitsPane()
        {
            Text = "Посещения";
            foreach (var column in new[] { "Время", "Статус", "Url", "Referrer" })
            {
                list.Columns.Add(column, 150);
            }
            Controls.Add(list);
            userDb.Hits.OrderBy(x => x.f_dt).ToList().ForEach(ICmdHitNew);
        }

        public override void ICmdHitNew(THit hit)
        {
            list.Items.Insert(0, new ListViewItem(new[] { hit.OLVDT, hit.OLVStatus, hit.OLVUrl, hit.OLVReferrer }) { Tag = hit });
        }

        public override void ICmdHitUpdate(THit hit)
        {
            // Only the status column is rewritten; the time, url and referrer stay as first shown.
            Rows(new List<THit> { hit }).ForEach(x => x.SubItems[1].Text = hit.OLVStatus);
        }

        public override void IRemoveHits(List<THit> hits)
        {
            Rows(hits).ForEach(x => x.Remove());
        }

        List<ListViewItem> Rows(List<THit> hits)
        {
            // Matching uses List.Contains, so THit's equality decides which rows are hit; a hit
            // with no row yields an empty list and nothing happens.
            return list.Items.Cast<ListViewItem>().Where(x => hits.Contains(x.Tag as THit)).ToList();
        }
    }
}

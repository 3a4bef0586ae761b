// Stand-in for the settings entity of CsApp (not to be had): one named value, read as string, bool or int.
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;

namespace CsApp.Model.DB
{
    [Table("setting")]
    public class TSetting : BaseID
    {
        [Column("name")]
        public string f_name { get; set; }
        [Column("value")]
        public string f_value { get; set; }

        public void SimpleSet(object value)
        {
            f_value = Convert.ToString(value, CultureInfo.InvariantCulture);
            UserDb.userDb_base.SaveChanges();
        }

        public static implicit operator string(TSetting s) => s.f_value;
        public static implicit operator bool(TSetting s) => bool.Parse(s.f_value);
        public static implicit operator int(TSetting s) => int.Parse(s.f_value, CultureInfo.InvariantCulture);
    }
}

// Stand-in for CsApp.Model.DB.BaseID of CsApp (not to be had): an entity with its key, added to and removed from the DB.
using System.ComponentModel.DataAnnotations.Schema;

namespace CsApp.Model.DB
{
    public class BaseID
    {
        [Column("id")]
        public long ID { get; set; }

        public void Insert()
        {
            UserDb.userDb_base.Set(GetType()).Add(this);
            UserDb.userDb_base.SaveChanges();
        }

        public void Delete()
        {
            UserDb.userDb_base.Set(GetType()).Remove(this);
        }
    }
}

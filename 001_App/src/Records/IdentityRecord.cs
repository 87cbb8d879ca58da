/*
 * Record holding an id and a name, both fixed by the constructor and read through virtual getters.
 */
namespace Records {
	public class IdentityRecord : App.Contracts3.Attribute2, App.Contracts3.IRecord, App.Contracts3.IDescribed {
	    public virtual long Id { get => id; }
	    public virtual string Name { get => name; }
	    private readonly long id = -1;
	    private readonly string name = Resources.StringTable.Text010();
	    public IdentityRecord(long id, string name = "") { this.id = id; this.name = name; }
    }
}

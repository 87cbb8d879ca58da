/*
 * Plain settings record with a name, description, path and enabled flag; the strings start null
 * and Enabled starts false.
 */
using App.Contracts3;
using Configuration;
using Catalog;
using FilterModel;
namespace Configuration;
public class AppSettings : IRecord
{
    public virtual string Name { get; set; }
    public virtual string Description { get; set; }
    public virtual string Path { get; set; }
    public virtual bool Enabled { get; set; }
}

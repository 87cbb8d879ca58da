/*
 * An entry group of property bags that also keeps its own list of document options.
 */
using System.Collections.Generic;
using Catalog;
namespace Catalog;
public class DocumentCollection : EntryGroup<PropertyBag>
{
    public virtual List<DocumentOptions> Documents { get; set; } = new();
}

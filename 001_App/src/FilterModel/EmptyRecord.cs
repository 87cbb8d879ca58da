/*
 * Display options with no members of its own; ElementSelection2 uses it as its default record.
 */
using FilterModel;
using App.Graph;
using App.Contracts3;
namespace FilterModel;
public class EmptyRecord : DisplayOptions, IRecord
{
}

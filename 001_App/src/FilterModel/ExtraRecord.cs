/*
 * Display options record that adds no members of its own.
 */
using FilterModel;
using App.Graph;
using Model.Options;
using App.Contracts3;
namespace FilterModel;
public class ExtraRecord : DisplayOptions, IRecord
{
}

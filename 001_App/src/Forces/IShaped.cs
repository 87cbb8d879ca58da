/*
 * A shaped entity placed by a Curve2 anchor and a Node shape, with an offset and a scale that are
 * both tagged SettingProfile05.
 */
using Geometry;
using App.Settings2;
using App.Contracts3;
using App.Graph2;

namespace Forces
{
  public interface IShaped : IEntity, IRecord
  {
    Curve2 Anchor { get; set; }

    [SettingProfile05] double Offset { get; set; }

    Node Shape { get; set; }

    [SettingProfile05] double Scale { get; set; }
  }
}

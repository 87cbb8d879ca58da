/*
 * An entity exposing read-only maximum and minimum loads, both tagged SettingProfile05.
 */
using App.Settings2;
using App.Contracts3;

namespace App.Rates
{
  public interface ILoadRange : IEntity, IRecord
  {
    [SettingProfile05] double MaxLoad { get; }

    [SettingProfile05] double MinLoad { get; }
  }
}

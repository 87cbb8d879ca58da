/*
 * Holds two settable Vector3D values, Primary and Secondary, on an entity that is also editable
 * and describable.
 */
namespace Core.Models
{
    public interface ILinkedPair : App.Contracts3.IEntity, App.Contracts3.IRecord, Records4.Contact, Records4.IDescribable, Records4.IEditable
    {
        Geometry.Vector3D Primary
        {
            get;
            set;
        }

        Geometry.Vector3D Secondary
        {
            get;
            set;
        }
    }
}

/*
 * Entity type that adds no members beyond EntityBase.
 */
using App.Contracts3;

namespace Nodes
{
    public class BaseRecord : EntityBase, IPlacement, IEntity, IRecord
    {
    }
}

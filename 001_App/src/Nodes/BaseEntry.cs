/*
 * Entity type that adds no members beyond EntityBase.
 */
using App.Contracts3;

namespace Nodes
{
    public class BaseEntry : EntityBase, IPlacement, IEntity, IRecord
    {
    }
}

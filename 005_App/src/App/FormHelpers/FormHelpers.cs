/*
 * Holds a command contract, ICommandHandler, and Point3, a plain four-int value type.
 */
namespace App.FormHelpers
{
    public interface ICommandHandler
    {
        object Execute();

        bool CanExecute(bool force);

        string GetName();
    }

    /// <summary>
    /// The fields are declared in the order X, Z, Y, Weight, and default(Point3) has all four set
    /// to 0.
    /// </summary>
    public struct Point3
    {
        public int X;
        public int Z;
        public int Y;
        public int Weight;
    }
}

namespace RecordContracts
{
    public interface IInputModel { }

    public interface IValidatable { }
}

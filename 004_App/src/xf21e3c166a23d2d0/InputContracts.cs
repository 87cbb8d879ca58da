namespace xf21e3c166a23d2d0
{
    public interface IInputModel { }

    public interface IValidatable { }
}

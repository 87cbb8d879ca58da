namespace ReadingModels
{
    public interface nN { }

    public interface nO { }

    public interface Kp { }

    public enum EQ
    {
        Xs
    }

    public enum Ep
    {
        wt
    }
}

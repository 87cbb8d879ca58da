namespace Records
{
    public interface LE { }

    public interface Ld { }

    public enum Fh
    {
        Primary
    }

    public enum Fg
    {
        Fixed
    }

    public enum FH
    {
        Default
    }
}

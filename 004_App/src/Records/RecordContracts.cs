namespace Records
{
    public interface IChainEntry { }

    public interface ISourceRecord { }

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

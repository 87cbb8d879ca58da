namespace Records
{
    public enum MessageKind
    {
        First,
        Second,
        Third,
        Fourth,
    }
}

/*
 * Holds export switches and the blocks placed around a report: Visible starts true, while
 * Compressed and Encrypted start false.
 */
namespace App.Configuration;

using OptionBases;
using ReportBlocks;

public class ExportSettings : OptionsBase
{
    public virtual bool Compressed
    {
        get => compressed;
        set => compressed = value;
    }

    private bool compressed;

    public virtual bool Visible
    {
        get => visible;
        set => visible = value;
    }

    private bool visible = true;

    public virtual bool Encrypted
    {
        get => encrypted;
        set => encrypted = value;
    }

    private bool encrypted = false;

    public virtual FooterBlock Footer
    {
        get => footer;
        set => footer = value;
    }

    /// <summary>
    /// Header and Footer get a fresh block for each instance, so two ExportSettings share a block
    /// only if a setter assigns the same one.
    /// </summary>
    private FooterBlock footer = new FooterBlock( );

    public virtual ReportSource Source
    {
        get => source;
        set => source = value;
    }

    /// <summary>
    /// Source has no initializer and stays null until it is assigned.
    /// </summary>
    private ReportSource source;

    public virtual HeaderBlock Header
    {
        get => header;
        set => header = value;
    }

    private HeaderBlock header = new HeaderBlock( );

}

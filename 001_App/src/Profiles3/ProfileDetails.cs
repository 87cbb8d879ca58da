/*
 * Holds the descriptive fields of a profile: eleven strings and an OperationMode priority. Each
 * string field starts from its own call to the same resource table entry, and the priority starts
 * at Mode0. Every property is a plain virtual get and set over its field with no validation, so
 * any value can be stored, null included.
 */
using App.Contracts3;
using Resources;
using App.Enums.Misc;

namespace Profiles3;

public class ProfileDetails : EntityBase
{
    private string title = StringTable.Text010();

    private string subtitle = StringTable.Text010();

    private string summary = StringTable.Text010();

    /// <summary>
    /// Keywords is one string, and nothing here splits it into separate terms.
    /// </summary>
    private string keywords = StringTable.Text010();

    private string category = StringTable.Text010();

    private string language = StringTable.Text010();

    /// <summary>
    /// Version is free text; nothing here parses or compares it.
    /// </summary>
    private string version = StringTable.Text010();

    /// <summary>
    /// Url is kept as a plain string, and nothing here checks its format.
    /// </summary>
    private string url = StringTable.Text010();

    private string owner = StringTable.Text010();

    private string notes = StringTable.Text010();

    private string reference = StringTable.Text010();

    /// <summary>
    /// Priority holds an OperationMode value rather than a number, so ordering between priorities
    /// depends on how that enum is defined.
    /// </summary>
    private OperationMode priority = OperationMode.Mode0;

    public virtual string Title
    {
        get
        {
            return title;
        }
        set
        {
            title = value;
        }
    }

    public virtual string Subtitle
    {
        get
        {
            return subtitle;
        }
        set
        {
            subtitle = value;
        }
    }

    public virtual string Summary
    {
        get
        {
            return summary;
        }
        set
        {
            summary = value;
        }
    }

    public virtual string Keywords
    {
        get
        {
            return keywords;
        }
        set
        {
            keywords = value;
        }
    }

    public virtual string Category
    {
        get
        {
            return category;
        }
        set
        {
            category = value;
        }
    }

    public virtual string Language
    {
        get
        {
            return language;
        }
        set
        {
            language = value;
        }
    }

    public virtual string Version
    {
        get
        {
            return version;
        }
        set
        {
            version = value;
        }
    }

    public virtual string Url
    {
        get
        {
            return url;
        }
        set
        {
            url = value;
        }
    }

    public virtual string Owner
    {
        get
        {
            return owner;
        }
        set
        {
            owner = value;
        }
    }

    public virtual string Notes
    {
        get
        {
            return notes;
        }
        set
        {
            notes = value;
        }
    }

    public virtual string Reference
    {
        get
        {
            return reference;
        }
        set
        {
            reference = value;
        }
    }

    /// <summary>
    /// The setter accepts any OperationMode value and performs no range check.
    /// </summary>
    public virtual OperationMode Priority
    {
        get
        {
            return priority;
        }
        set
        {
            priority = value;
        }
    }
}

using System;

namespace App.Items
{
    /// <summary>The kind in step 2: Step 2, every other setting 0.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SecondStepAttribute : ItemBase
    {
        public override int Step => 2;
        public override string Title => nameof(SecondStepAttribute);
    }

    /// <summary>The kind in step 5: Step 5, every other setting 0.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FifthStepAttribute : ItemBase
    {
        public override int Step => 5;
        public override string Title => nameof(FifthStepAttribute);
    }

    /// <summary>The kind that groups a property: every setting 0.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class GroupAttribute : ItemBase
    {
        public override string Title => nameof(GroupAttribute);
    }
}

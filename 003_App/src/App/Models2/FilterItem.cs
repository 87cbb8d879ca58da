/*
 * Names one filter entry through Name3 and records whether it is expanded.
 */
namespace App.Models2
{
    public class FilterItem : App.Core.EntityBase
    {
        /// <summary>
        /// name starts null, while isExpanded starts true, so IsExpanded reads true until a caller
        /// sets it false.
        /// </summary>
        private string name;
        private bool isExpanded = true;

        public virtual string Name3
        {
            get => name;
            set => name = value;
        }

        public virtual bool IsExpanded
        {
            get => isExpanded;
            set => isExpanded = value;
        }

    }
}

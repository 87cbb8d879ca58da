using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Resources;

namespace App.Models
{
    /// <summary>
    /// Класс NET-объекта для WPF GUI
    /// </summary>
    public class EditState : ViewModelBase
    {
        /// <summary>
        /// Baseline against which HasChanged is compared to derive IsModified.
        /// </summary>
        bool initialState;

        bool hasChanged;

        /// <summary>
        /// Задать состояние выбранности Объекта в GUI
        /// </summary>
        public bool InitialState { set => initialState = hasChanged = value; }

        /// <summary>
        /// Выбранность (отметка "галочкой") Объекта в GUI
        /// </summary>
        public bool HasChanged
        {
            get => hasChanged;
            set
            {
                hasChanged = value;
                // IsModified is true only while the current flag differs from the baseline, e.g.
                // baseline false and HasChanged set true gives true, set back to false gives
                // false.
                IsModified = !(value == initialState);
                // IsModified itself raises no notification, so bindings see it only when this
                // change is raised.
                OnPropertyChanged(StringTable.GetCachedText692());
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isModified;

        /// <summary>
        /// Отметка наличия выбранности в родительском подэлементе
        /// </summary>
        public bool IsModified { get => isModified; set => isModified = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Type valueType;

        public System.Type ValueType { get => valueType; set => valueType = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object currentValue;

        /// <summary>
        /// Имя Объекта (Атрибута) в GUI.
        /// </summary>
        public object Value { get => currentValue; set => currentValue = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object originalValue;

        /// <summary>
        /// Kept beside Value so a caller can compare or restore it; nothing here updates either
        /// automatically.
        /// </summary>
        public object OriginalValue { get => originalValue; set => originalValue = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int index;

        public int Index { get => index; set => index = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int length;

        public int Length { get => length; set => length = value; }
    }


    /// <summary>
    /// Класс Атрибута Объекта для WPF GUI
    /// </summary>
    public sealed class PropertyBinding: ViewModelBase
    {
        bool isActive;

        /// <summary>
        /// Кэшированное имя для оптимизации сравнивания
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string title;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Type itemType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        PropertyInfo targetProperty;

        /// <summary>
        /// Created empty so callers may add items without a null check; the setter may replace it
        /// with null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        HashSet<object> selectedItems = new HashSet<object>();

        /// <summary>
        /// Отметка, что Значение требуется трактовать только временем в секундах
        /// </summary>
        public bool IsActive { get => isActive; set { isActive = value; OnPropertyChanged(StringTable.GetCachedText691()); } }
        /// <summary>
        /// Тип значения Атрибута
        /// </summary>
        public System.Type ItemType { get => itemType; set => itemType = value; }
        /// <summary>
        /// Имя Атрибута в Реализации-Источнике
        /// </summary>
        public string Title { get => title; set => title = value; }
        /// <summary>
        /// Информация о .NET-поле Реализации-Источника
        /// </summary>
        public PropertyInfo TargetProperty { get => targetProperty; set => targetProperty = value; }
        /// <summary>
        /// Множество значений Атрибута, нормализованное в соответствии с указанным параметром
        /// </summary>
        public HashSet<object> SelectedItems { get => selectedItems; set => selectedItems = value; }
    }
}

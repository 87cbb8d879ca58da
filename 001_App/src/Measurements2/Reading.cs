/*
 * Reading is a single data-holding entity with a Wrapper location, a temperature, a quality grade
 * and a humidity value. Each is a virtual property over a debugger-hidden field and is stored
 * without checks.
 */
using System.Diagnostics;

using App.Codes;
using App.Contracts3;
using App.Settings2;
using Core.Models;
using Records4;

namespace Measurements2
{
    public class Reading : EntityBase, IComponent, IDescribable, IRecord
    {
        /// <summary>
        /// Each Reading gets its own Wrapper, and the Location setter stores whatever it is given,
        /// including null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Wrapper wrapper_center = new Wrapper();
        public virtual Wrapper Location { get => wrapper_center;set => wrapper_center = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_area = 0;
        [TitleEntry]
        public virtual double Temperature { get => double_area; set => double_area = value; }

        /// <summary>
        /// Quality starts as QualityGrade.Auto on every new Reading until a caller assigns another
        /// grade.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private QualityGrade enRoom_room_Size = QualityGrade.Auto;
        public virtual QualityGrade Quality { get => enRoom_room_Size; set => enRoom_room_Size = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_area_percent = 0;
        [SettingProfile24]
        public virtual double Humidity { get => double_area_percent; set => double_area_percent = value; }

    }
}

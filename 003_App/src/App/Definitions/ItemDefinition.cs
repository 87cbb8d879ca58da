/*
 * ItemDefinition is a mutable entity holding a code string, a label, an IParameterOption kind and
 * a list of IOptionItem children. Each virtual property reads and writes its own backing field
 * with no validation, so null is accepted anywhere.
 */
using System.Collections.Generic;
using App.Parameters2;
using BsonCodec;
using Numerics3;
using App.Items;

namespace App.Definitions
{
    public class ItemDefinition : EntityBase, IDefinitionSpec, IValued
    {

        #region Data

        #region LightWeight 
        public virtual string Code
        {
            get => _code;
            set => _code = value; 
        }
        private string _code;

        #endregion
        #region Parameterized 
        public virtual string Label
        {
            get => _label;
            set => _label = value; 
        }
        private string _label;

        #endregion
        #region I/O Format 
        public virtual IParameterOption Kind
        {
            get => _kind;
            set => _kind = value;
        }
        private IParameterOption _kind;
        #endregion
        #region Children 
        public virtual List<IOptionItem> Options
        {
            get => _options;
            set => _options = value;
        }
        /// <summary>
        /// Starts null, so callers must assign a list before adding children through Options.
        /// </summary>
        private List<IOptionItem> _options;
        #endregion
        #endregion
    }
}

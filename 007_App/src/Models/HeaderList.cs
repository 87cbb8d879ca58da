namespace Models {using System;using System.Collections.Generic;using System.Linq;using Values;public class HeaderList: ModelBase{public virtual List<TextValue>Headers{get{return _headers;}set{_headers=value;}}private List<TextValue>_headers=new List<TextValue>();}
}

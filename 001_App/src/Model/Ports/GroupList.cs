/*
 * Entity holding a mutable list of IEntity groups. The list starts empty, and the setter can
 * replace it as a whole.
 */
using App.Contracts3;

namespace Model.Ports
{
using System.Collections.Generic;
    
    public class GroupList : EntityBase {

        public virtual List<IEntity> Groups
        {
            get { return this.groups; }
            set { this.groups = value; }
        }
        private List<IEntity> groups = new List<IEntity>();

    }

}

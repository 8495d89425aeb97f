/*
 * Defines the MyTable entity carried between client and service. It is a data contract with an
 * integer key ID and a string Name. Its setters report changes to the Entity base, and its
 * identity is the key value.
 */
using System.Runtime.Serialization;
using System.Windows.Ria.Data;
using System.ComponentModel.DataAnnotations;

namespace WebApplication1
{
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/WebApplication1")]
    public sealed class MyTable : Entity
    {
        private int _id;
        private string _name;
        
        public MyTable()
        {
        }
        
        /// <summary>
        /// Gets or sets the 'ID' value.
        /// </summary>
        [Key()]
        [DataMember()]
        public int ID
        {
            get
            {
                return this._id;
            }
            set
            {
                // Assigning the current value does nothing: no validation and no change
                // notifications.
                if ((this._id != value))
                {
                    this.ValidateProperty("ID", value);
                    // The changing event is raised before the field is written and the changed
                    // event after it, so handlers see the old value and then the new one.
                    this.RaiseDataMemberChanging("ID");
                    this._id = value;
                    this.RaiseDataMemberChanged("ID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Name' value.
        /// </summary>
        [DataMember()]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if ((this._name != value))
                {
                    this.ValidateProperty("Name", value);
                    this.RaiseDataMemberChanging("Name");
                    this._name = value;
                    this.RaiseDataMemberChanged("Name");
                }
            }
        }

        /// <summary>
        /// Gets the identity of this instance.
        /// </summary>
        /// <returns>The identity of this instance.</returns>
        public override object GetIdentity()
        {
            // Returns the key field boxed, so two instances with the same ID give equal
            // identities.
            return _id;
        }
    }
}

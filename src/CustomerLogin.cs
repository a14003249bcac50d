namespace SelreRen
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a Customer when he, she wants to log in the system service
    /// </summary>
    [Serializable]
    [DataContract(Name = "CustomerLogin")]
    public class CustomerLogin
    {
        /// <summary>
        /// Get and set Username.
        /// </summary>
        [DataMember]
        public string Username { get; set; }

        /// <summary>
        /// Get and set FirstName.
        /// </summary>
        [DataMember]
        public string FirstName { get; set; }


        /// <summary>
        /// Get and set LastName.
        /// </summary>
        [DataMember]
        public string LastName { get; set; }

        /// <summary>
        /// Get and set Password.
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Get and set NewPassword.
        /// </summary>
        [DataMember]
        public string NewPassword { get; set; }

        /// <summary>
        /// Get and set ConfirmPassword.
        /// </summary>
        [DataMember]
        public string ConfirmPassword { get; set; }

        /// <summary>
        /// Get and set Title.
        /// </summary>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Get and set Path.
        /// </summary>
        [DataMember]
        public string Path { get; set; }

        /// <summary>
        /// Get and set Location.
        /// </summary>
        [DataMember]
        public string Location { get; set; }

        /// <summary>
        /// Get and set Order.
        /// </summary>
        [DataMember]
        public int Order { get; set; }

        /// <summary>
        /// Get and set Shmo.
        /// </summary>
        [DataMember]
        public int Shmo { get; set; }

        /// <summary>
        /// Get and set Moname.
        /// </summary>
        [DataMember]
        public string Moname { get; set; }


        /// <summary>
        /// Get and set Address.
        /// </summary>
        [DataMember]
        public string Address { get; set; }

        /// <summary>
        /// Get and set Job.
        /// </summary>
        [DataMember]
        public string Job { get; set; }

        /// <summary>
        /// Get and set Email.
        /// </summary>
        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// Get and set Tel1.
        /// </summary>
        [DataMember]
        public string Tel1 { get; set; }

        /// <summary>
        /// Get and set Tel2.
        /// </summary>
        [DataMember]
        public string Tel2 { get; set; }

        /// <summary>
        /// Get and set Cell.
        /// </summary>
        [DataMember]
        public string Cell { get; set; }

        /// <summary>
        /// Get and set Credit. 
        /// </summary>
        [DataMember]
        public decimal Credit { get; set; }

        /// <summary>
        /// Get and set Man. 
        /// </summary>
        [DataMember]
        public decimal Man { get; set; }
    }
}

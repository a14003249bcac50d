/*
 * Defines serializable data carriers for a visit and its orders. A Visit holds a list of Order
 * objects, Order and OnlineOrder each hold a list of OrderDetail lines, and ActDetail and
 * NoStackInfo stand alone. Every class is plain state: get/set properties over private fields,
 * with no logic, validation or constructors. Values therefore pass through unchanged, and lists
 * that are never set stay null. Five classes carry both [Serializable] and [DataContract], so they
 * can go through BinaryFormatter (all fields) or DataContractSerializer (only [DataMember]
 * members); NoStackInfo carries neither attribute.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace SelreRen
{
    /// <summary>
    /// The two attributes pick different members: BinaryFormatter writes the private fields, while
    /// DataContractSerializer writes the [DataMember] properties. The explicit Name keeps the
    /// contract name "Visit" if the class is renamed. No Namespace is given, so the XML namespace
    /// comes from the CLR namespace SelreRen, and moving the class to another namespace changes the
    /// serialized form.
    /// </summary>
    [Serializable]
    [DataContract(Name ="Visit")]
    public class Visit
    {
        /// <summary>
        /// [Serializable]: BinaryFormatter writes these private fields under their own names, so
        /// renaming a field matters there too.
        /// </summary>
        private long visitId;
        private int visRdf;
        private int shmo;
        private int duration;
        private long created;
        private long sent;
        private string description;
        /// <summary>
        /// Coordinates are float, which keeps about seven significant digits, so a value such as
        /// 51.389011 survives only to roughly five decimal places. Widening these fields to double
        /// would also change the member types in both serialized forms.
        /// </summary>
        private float sentLng;
        private float sentLat;
        private float saveLat;
        private float saveLng;
        private int sysId;
        private int rdfAnbar;
        /// <summary>
        /// Starts null and nothing in this class creates it, so readers must check for null before
        /// iterating. After DataContract deserialization it stays null when the Orders element is
        /// absent.
        /// </summary>
        private List<Order> orders;
        private bool isBriraRex;

        /// <summary>
        /// No [DataMember] sets Order, so DataContractSerializer writes members in alphabetical
        /// order of their names, not in declaration order. Adding a member can therefore shift
        /// where existing elements appear in the XML.
        /// </summary>
        [DataMember]
        public long VisitID
        {
            get
            {
                return visitId;
            }

            set
            {
                visitId = value;
            }
        }
        [DataMember]
        public int VisRdf
        {
            get
            {
                return visRdf;
            }

            set
            {
                visRdf = value;
            }
        }
        [DataMember]
        public int Shmo
        {
            get
            {
                return shmo;
            }

            set
            {
                shmo = value;
            }
        }
        [DataMember]
        public int Duration
        {
            get
            {
                return duration;
            }

            set
            {
                duration = value;
            }
        }
        [DataMember]
        public long Created
        {
            get
            {
                return created;
            }

            set
            {
                created = value;
            }
        }
        [DataMember]
        public long Sent
        {
            get
            {
                return sent;
            }

            set
            {
                sent = value;
            }
        }
        [DataMember]
        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
            }
        }
        [DataMember]
        public float SentLng
        {
            get
            {
                return sentLng;
            }

            set
            {
                sentLng = value;
            }
        }
        [DataMember]
        public float SentLat
        {
            get
            {
                return sentLat;
            }

            set
            {
                sentLat = value;
            }
        }
        [DataMember]
        public float SaveLat
        {
            get
            {
                return saveLat;
            }

            set
            {
                saveLat = value;
            }
        }
        [DataMember]
        public float SaveLng
        {
            get
            {
                return saveLng;
            }

            set
            {
                saveLng = value;
            }
        }
        [DataMember]
        public int SysID
        {
            get
            {
                return sysId;
            }

            set
            {
                sysId = value;
            }
        }
        [DataMember]
        public int RdfAnbar
        {
            get
            {
                return rdfAnbar;
            }

            set
            {
                rdfAnbar = value;
            }
        }

        /// <summary>
        /// The getter and setter hand over the list reference itself, not a copy. Items added
        /// through the getter become part of this Visit, and assigning one list to two visits makes
        /// them share it.
        /// </summary>
        [DataMember]
        public List<Order> Orders
        {
            get
            {
                return orders;
            }

            set
            {
                orders = value;
            }
        }

        /// <summary>
        /// A bool has no null state, so a message without this member deserializes as false, the
        /// same as an explicit false.
        /// </summary>
        [DataMember]
        public bool IsBriraRex {
            get
            {
                return isBriraRex;
            }

            set
            {
                isBriraRex = value;
            }
        }
    }
    /// <summary>
    /// Holds one order's totals and its detail lines, with no link back to the Visit that lists it.
    /// Prices are decimal, so 0.1m + 0.2m equals 0.3m exactly. Nothing here computes TotalPrice
    /// from RawPrice and DiscountPrice, so all three stay whatever the sender set.
    /// </summary>
    [Serializable]
    [DataContract(Name = "Order")]
    public class Order
    {
        private decimal rawPrice;
        private decimal discountPrice;
        private decimal totalPrice;
        private long created;
        private string createdDate;
        private string description;
        private string stamp;
        private int status;
        /// <summary>
        /// Null means the value was not supplied, which is distinct from 0. DataContractSerializer
        /// writes it as a nil element, and casting a null value straight to int throws
        /// InvalidOperationException, so check HasValue first.
        /// </summary>
        private Nullable<int> mpKol;
        /// <summary>
        /// Same three-state rule as mpKol: null, true and false are different answers, and code
        /// that treats null as false loses that distinction.
        /// </summary>
        private Nullable<bool> mpIsAuto;

        [DataMember]
        public decimal RawPrice
        {
            get
            {
                return rawPrice;
            }

            set
            {
                rawPrice = value;
            }
        }
        [DataMember]
        public decimal DiscountPrice
        {
            get
            {
                return discountPrice;
            }

            set
            {
                discountPrice = value;
            }
        }
        [DataMember]
        public decimal TotalPrice
        {
            get
            {
                return totalPrice;
            }

            set
            {
                totalPrice = value;
            }
        }
        [DataMember]
        public long Created
        {
            get
            {
                return created;
            }

            set
            {
                created = value;
            }
        }
        [DataMember]
        public string CreatedDate
        {
            get
            {
                return createdDate;
            }

            set
            {
                createdDate = value;
            }
        }
        [DataMember]
        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
            }
        }
        [DataMember]
        public string Stamp
        {
            get
            {
                return stamp;
            }

            set
            {
                stamp = value;
            }
        }
        [DataMember]
        public int Status
        {
            get
            {
                return status;
            }

            set
            {
                status = value;
            }
        }

        [DataMember]
        public Nullable<int> MpKol
        {
            get
            {
                return mpKol;
            }

            set
            {
                mpKol = value;
            }
        }

        [DataMember]
        public Nullable<bool> MpIsAuto
        {
            get
            {
                return mpIsAuto;
            }

            set
            {
                mpIsAuto = value;
            }
        }

        /// <summary>
        /// Unlike the other members, Details has no declared field. It starts null like
        /// Visit.Orders, so callers must assign a list before adding lines.
        /// </summary>
        [DataMember]
        public List<OrderDetail> Details { get; set; }
    }
    /// <summary>
    /// Repeats every Order member and adds RdfAnbar and Shmo, which Visit also carries. The two
    /// classes share no base type, so an Order cannot be passed where an OnlineOrder is expected.
    /// Converting between them means copying each property by hand, including the Details list
    /// reference.
    /// </summary>
    [Serializable]
    [DataContract(Name ="OnlineOrder")]
    public class OnlineOrder
    {
        private decimal rawPrice;
        private int rdfAnbar;
        private int shmo;
        private decimal discountPrice;
        private decimal totalPrice;
        private long created;
        private string createdDate;
        private string description;
        private string stamp;
        private int status;
        private Nullable<int> mpKol;
        private Nullable<bool> mpIsAuto;

        [DataMember]
        public decimal RawPrice
        {
            get
            {
                return rawPrice;
            }

            set
            {
                rawPrice = value;
            }
        }
        [DataMember]
        public int RdfAnbar
        {
            get
            {
                return rdfAnbar;
            }

            set
            {
                rdfAnbar = value;
            }
        }
        [DataMember]
        public int Shmo
        {
            get
            {
                return shmo;
            }

            set
            {
                shmo = value;
            }
        }
        [DataMember]
        public decimal DiscountPrice
        {
            get
            {
                return discountPrice;
            }

            set
            {
                discountPrice = value;
            }
        }
        [DataMember]
        public decimal TotalPrice
        {
            get
            {
                return totalPrice;
            }

            set
            {
                totalPrice = value;
            }
        }
        [DataMember]
        public long Created
        {
            get
            {
                return created;
            }

            set
            {
                created = value;
            }
        }
        [DataMember]
        public string CreatedDate
        {
            get
            {
                return createdDate;
            }

            set
            {
                createdDate = value;
            }
        }
        [DataMember]
        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
            }
        }
        [DataMember]
        public string Stamp
        {
            get
            {
                return stamp;
            }

            set
            {
                stamp = value;
            }
        }
        [DataMember]
        public int Status
        {
            get
            {
                return status;
            }

            set
            {
                status = value;
            }
        }

        [DataMember]
        public Nullable<int> MpKol
        {
            get
            {
                return mpKol;
            }

            set
            {
                mpKol = value;
            }
        }

        [DataMember]
        public Nullable<bool> MpIsAuto
        {
            get
            {
                return mpIsAuto;
            }

            set
            {
                mpIsAuto = value;
            }
        }

        /// <summary>
        /// Uses the same OrderDetail type as Order.Details, so detail lines can move between the
        /// two classes without conversion. It also starts null.
        /// </summary>
        [DataMember]
        public List<OrderDetail> Details { get; set; }
    }
    /// <summary>
    /// One line of an order or online order, identified by ProductID, with ProductName carried
    /// alongside. UnitCount is decimal, so a fractional quantity such as 2.5 is kept exactly, while
    /// DetailCount is a nullable whole number.
    /// </summary>
    [Serializable]
    [DataContract(Name = "OrderDetail")]
    public class OrderDetail
    {
        private int productId;
        private decimal rawPrice;
        private decimal discountPrice;
        private decimal totalPrice;
        private decimal unitCount;
        /// <summary>
        /// Null here means no count was sent, which differs from a count of 0. Summing lines needs
        /// GetValueOrDefault or an explicit null check.
        /// </summary>
        private Nullable<int> detailCount;
        private int rdfAnbar;
        private decimal jozPrice;
        private Nullable<decimal> discountPercentValue;
        private string productName;
        private Nullable<int> mp;

        [DataMember]
        public int ProductID
        {
            get
            {
                return productId;
            }

            set
            {
                productId = value;
            }
        }
        [DataMember]
        public decimal RawPrice
        {
            get
            {
                return rawPrice;
            }

            set
            {
                rawPrice = value;
            }
        }
        [DataMember]
        public decimal DiscountPrice
        {
            get
            {
                return discountPrice;
            }

            set
            {
                discountPrice = value;
            }
        }
        [DataMember]
        public decimal TotalPrice
        {
            get
            {
                return totalPrice;
            }

            set
            {
                totalPrice = value;
            }
        }
        [DataMember]
        public decimal UnitCount
        {
            get
            {
                return unitCount;
            }

            set
            {
                unitCount = value;
            }
        }
        [DataMember]
        public Nullable<int> DetailCount
        {
            get
            {
                return detailCount;
            }

            set
            {
                detailCount = value;
            }
        }
        [DataMember]
        public int RdfAnbar
        {
            get
            {
                return rdfAnbar;
            }

            set
            {
                rdfAnbar = value;
            }
        }
        [DataMember]
        public decimal JozPrice
        {
            get
            {
                return jozPrice;
            }

            set
            {
                jozPrice = value;
            }
        }
        /// <summary>
        /// The data-member name is taken from the property name, so this member appears as
        /// lower-case "discountPercent" in serialized data. Renaming the property to match the
        /// others changes the contract, and readers expecting the old name then get null. The type
        /// is decimal? here but double? in ActDetail, so copying between the two needs an explicit
        /// cast.
        /// </summary>
        [DataMember]
        public Nullable<decimal> discountPercent
        {
            get
            {
                return discountPercentValue;
            }

            set
            {
                discountPercentValue = value;
            }
        }
        [DataMember]
        public string ProductName
        {
            get
            {
                return productName;
            }

            set
            {
                productName = value;
            }
        }
        /// <summary>
        /// Has no [DataMember], so DataContractSerializer skips it and it comes back null after a
        /// round trip. BinaryFormatter still writes the field mp, because [Serializable] covers all
        /// fields.
        /// </summary>
        public Nullable<int> Mp
        {
            get
            {
                return mp;
            }

            set
            {
                mp = value;
            }
        }
    }
    /// <summary>
    /// Carries only a message string and has neither [Serializable] nor [DataContract].
    /// BinaryFormatter throws SerializationException for it, while DataContractSerializer treats it
    /// as a plain type and serializes its public read/write property.
    /// </summary>
    public class NoStackInfo
    {
        private string message;

        public string Message
        {
            get
            {
                return message;
            }

            set
            {
                message = value;
            }
        }
    }
    /// <summary>
    /// Mirrors most OrderDetail members but makes every price and count nullable, so a missing
    /// value reads as null rather than 0. RdfAnbar stays a plain int; the class adds Description
    /// and has no ProductID, ProductName or Mp.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ActDetail")]
    public class ActDetail
    {
        private Nullable<decimal> rawPrice;
        private Nullable<decimal> discountPrice;
        private Nullable<decimal> totalPrice;
        private Nullable<decimal> unitCount;
        private Nullable<int> detailCount;
        /// <summary>
        /// Unlike the other numeric members of this class, this one is not nullable, so an absent
        /// value deserializes as 0 and cannot be told apart from a real 0.
        /// </summary>
        private int rdfAnbar;
        private Nullable<decimal> jozPrice;
        private Nullable<double> discountPercentValue;
        private string description;

        [DataMember]
        public Nullable<decimal> RawPrice
        {
            get
            {
                return rawPrice;
            }

            set
            {
                rawPrice = value;
            }
        }
        [DataMember]
        public Nullable<decimal> DiscountPrice
        {
            get
            {
                return discountPrice;
            }

            set
            {
                discountPrice = value;
            }
        }
        [DataMember]
        public Nullable<decimal> TotalPrice
        {
            get
            {
                return totalPrice;
            }

            set
            {
                totalPrice = value;
            }
        }
        [DataMember]
        public Nullable<decimal> UnitCount
        {
            get
            {
                return unitCount;
            }

            set
            {
                unitCount = value;
            }
        }
        [DataMember]
        public Nullable<int> DetailCount
        {
            get
            {
                return detailCount;
            }

            set
            {
                detailCount = value;
            }
        }
        [DataMember]
        public int RdfAnbar
        {
            get
            {
                return rdfAnbar;
            }

            set
            {
                rdfAnbar = value;
            }
        }
        [DataMember]
        public Nullable<decimal> JozPrice
        {
            get
            {
                return jozPrice;
            }

            set
            {
                jozPrice = value;
            }
        }
        /// <summary>
        /// Stored as double?, so 12.5 is held exactly but 0.1 is not. Casting to OrderDetail's
        /// decimal? throws OverflowException for NaN, infinity or magnitudes beyond decimal's range
        /// of about 7.9e28, so check those before converting.
        /// </summary>
        [DataMember]
        public Nullable<double> discountPercent
        {
            get
            {
                return discountPercentValue;
            }

            set
            {
                discountPercentValue = value;
            }
        }
        [DataMember]
        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
            }
        }
    }
}

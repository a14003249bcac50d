/*
 * Holds one record as a flat set of scalar values plus references to a CUSTOMER, a Visit and a
 * collection of subsailfact_pish items. Every property reads and writes its own private field
 * directly, with no validation, conversion, defaulting or change notification, so a caller gets
 * back exactly what was last assigned. The constructor runs before any property is touched and
 * only creates an empty item set. Dates and times are kept as strings and amounts as decimals,
 * some nullable and some not, which decides whether an unset value reads as null or as zero.
 */
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using System.Collections.Generic;

namespace SelreRen.DataAccess
{
    /// <summary>
    /// Nothing in the class ties one property to another: totals, approval flags, their users and
    /// dates, and the Visit reference with VisitID are all set independently, so a caller that
    /// changes one must update the related ones itself.
    /// </summary>
    public class sailfact_pish
    {
        /// <summary>
        /// Backs rdf__, whose name differs from the field's, so any binding, serialization or
        /// mapping that works by property name sees rdf__ rather than rdf.
        /// </summary>
        private int rdfField;

        private long shfacfoField;

        /// <summary>
        /// Backs USER__; as with rdf__, the public name carries two trailing underscores that the
        /// field name does not.
        /// </summary>
        private string userField;

        private string dateField;

        private int shmoField;

        /// <summary>
        /// Nullable, unlike the decimal fields below it, so a new instance reads null here but 0 in
        /// sumlineall, all, gainall, tafif and jamtakhgh.
        /// </summary>
        private decimal? barbariField;

        private string shfacthandField;

        private int vis_rdfField;

        /// <summary>
        /// Nothing here computes this or the other non-nullable amounts from each other or from
        /// subsailfact_pish, so each holds whatever the caller last assigned, or 0 if never set.
        /// </summary>
        private decimal sumlineallField;

        private decimal allField;

        private decimal gainallField;

        private decimal tafifField;

        private decimal jamtakhghField;

        /// <summary>
        /// Kept as a string, like every date and time in this class; no format is parsed or
        /// checked, so comparing or sorting these values compares text, not moments in time.
        /// </summary>
        private string done_dateField;

        private string panevisField;

        /// <summary>
        /// isret, ismodify and active are strings rather than bools, so any text or null is
        /// accepted and nothing in this class reads any value as true or false.
        /// </summary>
        private string isretField;

        private string ismodifyField;

        private string activeField;

        /// <summary>
        /// modpar, rdf_sarbarg, rdf_tahbarg, nah_par and mod_darsad_vis are plain ints, so 0 is
        /// both their starting value and a value a caller may assign, and the two cannot be told
        /// apart.
        /// </summary>
        private int modparField;

        private int rdf_sarbargField;

        private int rdf_tahbargField;

        private int nah_parField;

        private int mod_darsad_visField;

        private string nah_d_textField;

        /// <summary>
        /// From here to sysid the numeric fields are nullable, so null marks a value that was never
        /// set, distinct from an assigned 0.
        /// </summary>
        private decimal? man_ghField;

        private long? sh_fField;

        private string user_fField;

        private string date_fField;

        private int? ted_roozField;

        private int? taeedField;

        private string taeedUserField;

        private int? sysidField;

        /// <summary>
        /// TaedHesabdari and TaedForush are plain bools that start false, while their users and
        /// dates are separate strings; setting a flag fills neither, so flag, user and date can
        /// disagree unless the caller sets all three.
        /// </summary>
        private bool TaedHesabdariField;

        private bool TaedForushField;

        private string UserTaedHesabdariField;

        private string DateTaedHesabdariField;

        private string UserTaedForushField;

        private string DateTaedForushField;

        /// <summary>
        /// Held apart from VisitField; assigning VisitID does not change Visit, and assigning Visit
        /// does not change VisitID, within this class.
        /// </summary>
        private long? VisitIDField;

        private string StampField;

        /// <summary>
        /// Nullable bool, so unlike the two approval flags it has three states, null, false and
        /// true; RejectedUser, RejectedDate and RejectedComment are set independently of it.
        /// </summary>
        private bool? RejectedField;

        private string RejectedUserField;

        private string RejectedDateField;

        private string RejectedCommentField;

        private int? taraz_kh_pishField;

        private string DateReciveField;

        private string TimeReciveField;

        /// <summary>
        /// tax and avarez are stored as given; nothing here adds them to or derives them from the
        /// other amounts.
        /// </summary>
        private decimal? taxField;

        private decimal? avarezField;

        private int? MpKolField;

        private bool? MpIsAutoField;

        /// <summary>
        /// UserIDEbtal, DateServerEbtal and TimeServerEbtal are three independent fields; a null
        /// UserIDEbtal does not clear the two strings.
        /// </summary>
        private int? UserIDEbtalField;

        private string DateServerEbtalField;

        private string TimeServerEbtalField;

        /// <summary>
        /// Any int or null is accepted; no set of allowed values is enforced here.
        /// </summary>
        private int? FactorTypeField;
        
        /// <summary>
        /// Null on a new instance, as is VisitField; the constructor only creates the item
        /// collection.
        /// </summary>
        private CUSTOMER CUSTOMERField;

        private Visit VisitField;

        /// <summary>
        /// Set to an empty HashSet by the constructor, but the public setter can replace it with
        /// any ICollection or with null.
        /// </summary>
        private ICollection<subsailfact_pish> subsailfact_pishField;
        /// <summary>
        /// Creates the item set so callers can Add to a new instance at once without a null check.
        /// A HashSet ignores an Add of an item equal, by the element type's own equality, to one it
        /// already holds, so the count may stay the same after Add.
        /// </summary>
        public sailfact_pish()
        {
            this.subsailfact_pish = new HashSet<subsailfact_pish>();
        }
        public int rdf__
        {
            get
            {
                return this.rdfField;
            }
            set
            {
                this.rdfField = value;
            }
        }
        public long shfacfo
        {
            get
            {
                return this.shfacfoField;
            }
            set
            {
                this.shfacfoField = value;
            }
        }
        public string USER__
        {
            get
            {
                return this.userField;
            }
            set
            {
                this.userField = value;
            }
        }
        public string date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateField = value;
            }
        }
        public int shmo
        {
            get
            {
                return this.shmoField;
            }
            set
            {
                this.shmoField = value;
            }
        }
        public decimal? barbari
        {
            get
            {
                return this.barbariField;
            }
            set
            {
                this.barbariField = value;
            }
        }
        public string shfacthand
        {
            get
            {
                return this.shfacthandField;
            }
            set
            {
                this.shfacthandField = value;
            }
        }
        public int vis_rdf
        {
            get
            {
                return this.vis_rdfField;
            }
            set
            {
                this.vis_rdfField = value;
            }
        }
        public decimal sumlineall
        {
            get
            {
                return this.sumlineallField;
            }
            set
            {
                this.sumlineallField = value;
            }
        }
        public decimal all
        {
            get
            {
                return this.allField;
            }
            set
            {
                this.allField = value;
            }
        }
        public decimal gainall
        {
            get
            {
                return this.gainallField;
            }
            set
            {
                this.gainallField = value;
            }
        }
        public decimal tafif
        {
            get
            {
                return this.tafifField;
            }
            set
            {
                this.tafifField = value;
            }
        }
        public decimal jamtakhgh
        {
            get
            {
                return this.jamtakhghField;
            }
            set
            {
                this.jamtakhghField = value;
            }
        }
        public string done_date
        {
            get
            {
                return this.done_dateField;
            }
            set
            {
                this.done_dateField = value;
            }
        }
        public string panevis
        {
            get
            {
                return this.panevisField;
            }
            set
            {
                this.panevisField = value;
            }
        }
        public string isret
        {
            get
            {
                return this.isretField;
            }
            set
            {
                this.isretField = value;
            }
        }
        public string ismodify
        {
            get
            {
                return this.ismodifyField;
            }
            set
            {
                this.ismodifyField = value;
            }
        }
        public string active
        {
            get
            {
                return this.activeField;
            }
            set
            {
                this.activeField = value;
            }
        }
        public int modpar
        {
            get
            {
                return this.modparField;
            }
            set
            {
                this.modparField = value;
            }
        }
        public int rdf_sarbarg
        {
            get
            {
                return this.rdf_sarbargField;
            }
            set
            {
                this.rdf_sarbargField = value;
            }
        }
        public int rdf_tahbarg
        {
            get
            {
                return this.rdf_tahbargField;
            }
            set
            {
                this.rdf_tahbargField = value;
            }
        }
        public int nah_par
        {
            get
            {
                return this.nah_parField;
            }
            set
            {
                this.nah_parField = value;
            }
        }
        public int mod_darsad_vis
        {
            get
            {
                return this.mod_darsad_visField;
            }
            set
            {
                this.mod_darsad_visField = value;
            }
        }
        public string nah_d_text
        {
            get
            {
                return this.nah_d_textField;
            }
            set
            {
                this.nah_d_textField = value;
            }
        }
        public decimal? man_gh
        {
            get
            {
                return this.man_ghField;
            }
            set
            {
                this.man_ghField = value;
            }
        }
        public long? sh_f
        {
            get
            {
                return this.sh_fField;
            }
            set
            {
                this.sh_fField = value;
            }
        }
        public string user_f
        {
            get
            {
                return this.user_fField;
            }
            set
            {
                this.user_fField = value;
            }
        }
        public string date_f
        {
            get
            {
                return this.date_fField;
            }
            set
            {
                this.date_fField = value;
            }
        }
        /// <summary>
        /// Same nullable int type as TedRooz on SaleFactTasvieh, but nothing in either class copies
        /// one value to the other.
        /// </summary>
        public int? ted_rooz
        {
            get
            {
                return this.ted_roozField;
            }
            set
            {
                this.ted_roozField = value;
            }
        }
        /// <summary>
        /// An int?, not a bool like TaedHesabdari and TaedForush, so it can hold any number or
        /// null; taeedUser is set separately.
        /// </summary>
        public int? taeed
        {
            get
            {
                return this.taeedField;
            }
            set
            {
                this.taeedField = value;
            }
        }
        public string taeedUser
        {
            get
            {
                return this.taeedUserField;
            }
            set
            {
                this.taeedUserField = value;
            }
        }
        public int? sysid
        {
            get
            {
                return this.sysidField;
            }
            set
            {
                this.sysidField = value;
            }
        }
        public bool TaedHesabdari
        {
            get
            {
                return this.TaedHesabdariField;
            }
            set
            {
                this.TaedHesabdariField = value;
            }
        }
        public bool TaedForush
        {
            get
            {
                return this.TaedForushField;
            }
            set
            {
                this.TaedForushField = value;
            }
        }
        public string UserTaedHesabdari
        {
            get
            {
                return this.UserTaedHesabdariField;
            }
            set
            {
                this.UserTaedHesabdariField = value;
            }
        }
        public string DateTaedHesabdari
        {
            get
            {
                return this.DateTaedHesabdariField;
            }
            set
            {
                this.DateTaedHesabdariField = value;
            }
        }
        public string UserTaedForush
        {
            get
            {
                return this.UserTaedForushField;
            }
            set
            {
                this.UserTaedForushField = value;
            }
        }
        public string DateTaedForush
        {
            get
            {
                return this.DateTaedForushField;
            }
            set
            {
                this.DateTaedForushField = value;
            }
        }
        public long? VisitID
        {
            get
            {
                return this.VisitIDField;
            }
            set
            {
                this.VisitIDField = value;
            }
        }
        /// <summary>
        /// A string like the other text fields; nothing here generates or updates it when other
        /// properties change.
        /// </summary>
        public string Stamp
        {
            get
            {
                return this.StampField;
            }
            set
            {
                this.StampField = value;
            }
        }
        public bool? Rejected
        {
            get
            {
                return this.RejectedField;
            }
            set
            {
                this.RejectedField = value;
            }
        }
        public string RejectedUser
        {
            get
            {
                return this.RejectedUserField;
            }
            set
            {
                this.RejectedUserField = value;
            }
        }
        public string RejectedDate
        {
            get
            {
                return this.RejectedDateField;
            }
            set
            {
                this.RejectedDateField = value;
            }
        }
        public string RejectedComment
        {
            get
            {
                return this.RejectedCommentField;
            }
            set
            {
                this.RejectedCommentField = value;
            }
        }
        public int? taraz_kh_pish
        {
            get
            {
                return this.taraz_kh_pishField;
            }
            set
            {
                this.taraz_kh_pishField = value;
            }
        }
        /// <summary>
        /// DateRecive and TimeRecive are separate strings, so a date can be set without a time and
        /// the pair is never combined here.
        /// </summary>
        public string DateRecive
        {
            get
            {
                return this.DateReciveField;
            }
            set
            {
                this.DateReciveField = value;
            }
        }
        public string TimeRecive
        {
            get
            {
                return this.TimeReciveField;
            }
            set
            {
                this.TimeReciveField = value;
            }
        }
        public decimal? tax
        {
            get
            {
                return this.taxField;
            }
            set
            {
                this.taxField = value;
            }
        }
        public decimal? avarez
        {
            get
            {
                return this.avarezField;
            }
            set
            {
                this.avarezField = value;
            }
        }
        public int? MpKol
        {
            get
            {
                return this.MpKolField;
            }
            set
            {
                this.MpKolField = value;
            }
        }
        /// <summary>
        /// Nullable bool alongside the nullable MpKol; neither property reads or sets the other.
        /// </summary>
        public bool? MpIsAuto
        {
            get
            {
                return this.MpIsAutoField;
            }
            set
            {
                this.MpIsAutoField = value;
            }
        }
        public int? UserIDEbtal
        {
            get
            {
                return this.UserIDEbtalField;
            }
            set
            {
                this.UserIDEbtalField = value;
            }
        }
        public string DateServerEbtal
        {
            get
            {
                return this.DateServerEbtalField;
            }
            set
            {
                this.DateServerEbtalField = value;
            }
        }
        public string TimeServerEbtal
        {
            get
            {
                return this.TimeServerEbtalField;
            }
            set
            {
                this.TimeServerEbtalField = value;
            }
        }
        public int? FactorType
        {
            get
            {
                return this.FactorTypeField;
            }
            set
            {
                this.FactorTypeField = value;
            }
        }
        /// <summary>
        /// Virtual, as are Visit and subsailfact_pish, while every scalar property is not; a
        /// subclass such as an Entity Framework proxy can override only these three getters and
        /// setters, for example to load related data on first access.
        /// </summary>
        public virtual CUSTOMER CUSTOMER
        {
            get
            {
                return this.CUSTOMERField;
            }
            set
            {
                this.CUSTOMERField = value;
            }
        }
        /// <summary>
        /// Reading Visit does not look at VisitID; a null here says nothing about whether VisitID
        /// is set.
        /// </summary>
        public virtual Visit Visit
        {
            get
            {
                return this.VisitField;
            }
            set
            {
                this.VisitField = value;
            }
        }
        /// <summary>
        /// Assigning replaces the constructor's set entirely; after an assignment of null, reads
        /// return null and any Add by a caller throws NullReferenceException.
        /// </summary>
        public virtual ICollection<subsailfact_pish> subsailfact_pish
        {
            get
            {
                return this.subsailfact_pishField;
            }
            set
            {
                this.subsailfact_pishField = value;
            }
        }
    }
}

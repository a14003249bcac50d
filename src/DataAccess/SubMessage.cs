/*
 * Stores one record tied to a Message through both MessageID and the Message reference. The two
 * are set separately, and nothing here keeps them in step.
 */
using System.Windows.Forms;

namespace SelreRen.DataAccess
{
	public class SubMessage
	{
		public long ID
		{
			get;
			set;
		}

		public long shmo
		{
			get;
			set;
		}

		public long MessageID
		{
			get;
			set;
		}

		public bool IsNotShow
		{
			get;
			set;
		}

		public bool Active { get; set; }

		public System.DateTime Date { get; set; }

		public virtual Message Message
		{
			get;
			set;
		}

		public SubMessage()
		{
		}
	}
}

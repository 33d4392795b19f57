/*
 * Pairs a TAPI line id with its LINEDEVCAPS so the line can be listed by name, ToString giving
 * LineName, or Unknown when no caps are held.
 */
using System.Windows.Forms;

// Required for avaible lines and terminals
using EvveRix.Tapi;

namespace mPhoneSchedule
{
	public class LineDescriptor
	{
		// This is the most important thing
		private LINEDEVCAPS		m_caps;

		// This might come in handy
		private int m_id;

		public LineDescriptor(int id, LINEDEVCAPS caps) {
			this.m_id = id;
			this.m_caps = caps;
		}

		public override string ToString() {
			if( this.m_caps != null )
				return this.m_caps.LineName;
			else
				return "Unknown";
		}

		public LINEDEVCAPS Caps {
			get { return this.m_caps; }
		}
		public int ID {
			get { return this.m_id; }
		}
	}
}

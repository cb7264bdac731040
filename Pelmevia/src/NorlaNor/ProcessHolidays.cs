using System.Windows.Forms;
using System.Data.SqlClient;

using Pelmevia.Generated;
using Pelmevia.Utility;
using Pelmevia.DataAccess;
using Pelmevia.WtListGridHelper;
using Pelmevia.NorlaNor;
using Pelmevia.NorlaNor.Rules;
using static Pelmevia.Utility.WaspMembers;

using Janus.Windows.GridEX;

using Pelmevia.Resources;

namespace Pelmevia.NorlaNor
{
	partial class ProcessHolidays : Form
	{
	}
}

using System.Windows.Forms;
using System.Data.SqlClient;

using Wasp;
using Pelmevia.Generated;
using Pelmevia.Utility;
using Pelmevia.DataAccess;
using Wasp.Controls;
using Pelmevia.WtListGridHelper;
using Pelmevia.NorlaNor;
using Pelmevia.NorlaNor.Rules;
using static Pelmevia.Utility.WaspMembers;

using Janus.Windows.GridEX;
using WaspServices.Mapper;

using Pelmevia.Resources;

namespace Pelmevia.NorlaNor
{
	partial class ProcessHolidays : Form
	{
	}
}

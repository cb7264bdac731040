using System.Windows.Forms;
using System.Data.SqlClient;

using Wasp;
using Wasp.Generated;
using Pelmevia.Utility;
using Wasp.DataAccess;
using Wasp.Controls;
using Wasp.WtListGridHelper;
using Pelmevia.NorlaNor;
using Pelmevia.NorlaNor.Rules;
using Pelmevia.Utility.WaspMembers;

using Janus.Windows.GridEX;
using WaspServices.Mapper;

using Wasp.Resources;

namespace Pelmevia.NorlaNor
{
	partial class ProcessHolidays : Form
	{
	}
}

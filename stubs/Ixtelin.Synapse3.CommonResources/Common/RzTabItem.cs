// Stand-in for the host's Ixtelin.Synapse3.CommonResources assembly: the host's styled tab item.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CommonResources.Common
{
    public class RzTabItem : TabItem
    {
    }
}

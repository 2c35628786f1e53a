using System.Drawing;
using System.Linq;
using Hydro.MapView;
using Xunit;

namespace Hydro.MapUI.Tests
{
    public class ViewTests
    {
        [Fact]
        public void SetDataLoadsSampleAndCentresIt()
        {
            using (var host = new TestHost())
            {
                Assert.Equal(14, host.Net.Nodes.Count);
                Assert.IsType<MeterViewModel>(host.Node<NodeViewModel>("M3"));
                Assert.Equal(6f, host.Node<NodeViewModel>("M3").Elev);
                // the centre is the mean of the node coordinates
                Assert.Equal(host.Net.Nodes.Average(n => n.X), host.Map.MapCenter.X, 3);
                Assert.Equal(host.Net.Nodes.Average(n => n.Y), host.Map.MapCenter.Y, 3);
                Assert.Equal(90, host.Map.RotationF);
            }
        }
    }
}

// Part of the Steema TeeChart stand-in (see TChart.cs): the 3D view settings, kept for the
// callers; ZedGraph draws the chart flat.
namespace Steema.TeeChart.Drawing
{
	public class Aspect
	{
		public bool View3D = true;
		public int Perspective;
		public int Rotation;
		public int Elevation;
		public int Chart3DPercent;
		public bool Orthogonal = true;
		public double ZOffset;
	}
}

// Stand-in for the maker's Agilent.B1500.InterOpModels assembly: carries a raster image (an icon) to the host.
using System;
using System.Drawing;

namespace Agilent.B1500.InterOpModels
{
	[Serializable]
	public class RasterImageBearer
	{
		private readonly Image image;

		public RasterImageBearer(Image image)
		{
			this.image = image;
		}

		public Image Image
		{
			get { return this.image; }
		}
	}
}

/*
 * Bundles the range and scale of one X axis and of any number of Y axes, built either from
 * parallel range and scale arrays or from axis setups. Each axis is held in a ZoomAxisSettings,
 * and each range is passed through Clone before it is stored.
 */
using System;

using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// General purpose rectangle buffer independent from absolute pixel coordinate.
	/// </summary>
	public struct RangeScalePlane
	{
		public ZoomAxisSettings X;
		public ZoomAxisSettings[] Y;

		public RangeScalePlane( QualifiedDoubleRange
			rangeX, QualifiedDoubleRange[] rangeY,
			ScaleDescriptorBase scaleX, ScaleDescriptorBase []scaleY )
		{
			X.Range = (QualifiedDoubleRange) rangeX.Clone();
			X.Scale = scaleX;
			// The Y array takes its length from rangeY, and scaleY is read at the same index, so
			// scaleY must have at least as many entries as rangeY or the loop throws.
			this.Y = new ZoomAxisSettings[ rangeY.Length ];
			for ( int index = 0; index < rangeY.Length; index++ )
			{
				Y[ index ].Range = (QualifiedDoubleRange) rangeY[index].Clone();
				Y[ index ].Scale = scaleY[ index ];
			}
		}

		public RangeScalePlane( AxisSetup xAxis, AxisSetupCollection yAxes )
		{
			X.Range = (QualifiedDoubleRange) xAxis.Range.Clone();
			X.Scale = xAxis.ScaleType;
			this.Y = new ZoomAxisSettings[ yAxes.Count ];
			for ( int index = 0; index < yAxes.Count; index++ )
			{
				Y[ index ].Range = (QualifiedDoubleRange) yAxes[ index ].Range.Clone();
				Y[ index ].Scale = yAxes[ index ].ScaleType;
			}
		}
	}
}

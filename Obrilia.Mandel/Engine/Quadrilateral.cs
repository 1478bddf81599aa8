using System;
using System.Drawing;
using System.Linq;
using Obrilia.Mandel.Engine.Fractals;

namespace Obrilia.Mandel.Engine
{
    /// <summary>
    /// The Quadrilateral forms the 'organising logic' for a drawing session.  It includes the current Master image
    /// to allow for zooming in and drawing as we go, allows the image monitor form to be closed and reopened correctly
    /// etc.
    /// 
    /// The quadrilateral also re-derives a lot of points which is somewhat pathological - for example.  I don't think it 
    /// is *that* bad doing it this way.
    /// 
    /// I feel the definition of a quad is (x1,x2,y1,y2,res)
    /// </summary>
    internal class Quadrilateral
    {
        /// <summary>
        /// Internal constructor is how this is initialised, it creates an orthonormal set - points must 
        /// be specified to the internal constructor as an already defined quadrilateral
        /// 
        /// This is a pretty bad situation:  What are we thinking?  This is all broken around the X/Y boundaries and
        /// is actually somewhat impossible to deal with inside the internal constructor itself.
        /// </summary>
        /// <param name="xMin"></param>
        /// <param name="xMax"></param>
        /// <param name="yMin"></param>
        /// <param name="yMax"></param>
        /// <param name="xRes"></param>
        /// <param name="yRes"></param>
        private Quadrilateral(double xMin, double xMax, double yMin, double yMax, int xRes, int yRes)
        {
            if (xMax < xMin)
            {
                double temp = xMin;
                xMin = xMax;
                xMax = temp;
            }
            // A zero-width axis is widened by 1 so the step is never zero.
            if (xMax == xMin)
            {
                xMax += 1;
            }
            if (yMax < yMin)
            {
                double temp = yMin;
                yMin = yMax;
                yMax = temp;
            }
            if (yMax == yMin)
            {
                yMax += 1;
            }
            double suggestXStep = (xMax - xMin) / xRes;
            double suggestYStep = (yMax - yMin) / yRes;
            Step = suggestXStep > suggestYStep ? suggestXStep : suggestYStep;
            XMin = xMin;
            YMin = yMin;
            // The max edges are rebuilt from the step so that XMax - XMin == Step * XRes exactly.
            XMax = xMin + Step * xRes;
            YMax = yMin + Step * yRes;
            XRes = xRes;
            YRes = yRes;
            NumXBlocks = GetNumberBlocksFromDim(XRes);
            NumYBlocks = GetNumberBlocksFromDim(YRes);
        }

        /// <summary>
        /// this one doesnt care about x/yres
        /// </summary>
        /// <param name="xMin"></param>
        /// <param name="xMax"></param>
        /// <param name="yMin"></param>
        /// <param name="yMax"></param>
        /// <param name="res"></param>
        internal Quadrilateral(double xMin, double xMax, double yMin, double yMax, int res)
        {
            if (xMax < xMin)
            {
                double temp = xMin;
                xMin = xMax;
                xMax = temp;
            }
            if (xMax == xMin)
            {
                // oddly, this actually is a valid quad - this code existed before I made this comment - but it does mean a 0-area quad hax0rz
                xMax += 1;
            }
            if (yMax < yMin)
            {
                double temp = yMin;
                yMin = yMax;
                yMax = temp;
            }
            if (yMax == yMin)
            {
                // oddly, this actually is a valid quad - this code existed before I made this comment - but it does mean a 0-area quad hax0rz
                yMax += 1;
            }

            // This is a bit of an ugly hack, still messes the aspect ratio up by some percentage (could do something with overhanging the bounds?)
            if ((xMax - xMin) > (yMax - yMin))
            {
                XMin = xMin;
                XMax = xMax;
                YMin = yMin;
                Step = (xMax - xMin) / res;
                int yDim = (int)Math.Ceiling(((yMax - yMin) / Step) - 0.005);
                YMax = yMin + (Step * yDim);
                XRes = res;
                YRes = yDim;
            }
            else
            {
                XMin = xMin;
                YMax = yMax;
                YMin = yMin;
                Step = (yMax - yMin) / res;
                int xDim = (int)Math.Ceiling(((xMax - xMin) / Step) - 0.005);
                XMax = xMin + (Step * xDim);
                XRes = xDim;
                YRes = res;
            }
            NumXBlocks = GetNumberBlocksFromDim(XRes);
            NumYBlocks = GetNumberBlocksFromDim(YRes);
        }

        /// <summary>
        /// Complex points in the complex plane
        /// </summary>
        internal double XMin { get; private set; }
        internal double XMax { get; private set; }
        internal double YMin { get; private set; }
        internal double YMax { get; private set; }


        internal int NumXBlocks { get; private set; }
        internal int NumYBlocks { get; private set; }

        /// <summary>
        /// The rounded up root of the dimension
        /// </summary>
        /// <param name="dimension"></param>
        /// <returns></returns>
        private int GetNumberBlocksFromDim(int dimension)
        {
            // A width of 1000 gives 32 blocks, since the square root is about 31.6.
            return ((int)Math.Ceiling(Math.Sqrt(dimension)));
        }

        internal int XRes { get; private set; }
        internal int YRes { get; private set; }
        internal int Res
        {
            get
            {
                // The larger resolution is what FromSubset and the serialised form pass back to
                // the public constructor.
                return (XRes > YRes) ? XRes : YRes;
            }
        }
        /// <summary>
        /// Distance in the complex plane of each interval
        /// </summary>
        internal double Step { get; private set; }

        internal double XMid { get { return (XMax + XMin) / 2; } }

        internal double YMid { get { return (YMin + YMax) / 2; } }

        /// <summary>
        /// Magnification in terms of a 1/50 inch screen at 96 DPI  (approx same as TV, I suppose)
        /// </summary>
        internal double Magnification { get { return 0.015 / Step; } }

        internal Tuple<double, double> this[int x, int y]
        {
            get
            {
                if (x < 0 || y < 0 || x >= XRes || y >= YRes)
                {
                    throw new IndexOutOfRangeException(x + "," + y + " not suitable co-ordinates for a quadrilateral  with resolution " + XRes + "," + YRes);
                }
                // Points are lower-left corners of each pixel, so index XRes itself would land on
                // XMax and is rejected.
                return new Tuple<double, double>(XMin + Step * x, YMin + Step * y);
            }
        }

        /// <summary>
        /// New constructors
        /// </summary>
        /// <param name="xMin"></param>
        /// <param name="xMax"></param>
        /// <param name="yMin"></param>
        /// <param name="yMax"></param>
        /// <param name="identicalDimensions"></param>
        /// <returns></returns>
        internal Quadrilateral FromSubset(double xMin, double xMax, double yMin, double yMax, bool identicalDimensions)
        {
            if (identicalDimensions)
            {
                return new Quadrilateral(xMin, xMax, yMin, yMax, this.XRes, this.YRes);
            }
            return new Quadrilateral(xMin, xMax, yMin, yMax, XRes > YRes ? XRes : YRes);
        }

        internal Quadrilateral FromNewMag(double magn)
        {
            // The centre is kept and each half-width is scaled by old/new magnification; going
            // from 2 to 4 halves the span.
            double newXMin = XMid + ((XMin - XMid) * (Magnification / magn));
            double newXMax = XMid + ((XMax - XMid) * (Magnification / magn));
            double newYMin = YMid + ((YMin - YMid) * (Magnification / magn));
            double newYMax = YMid + ((YMax - YMid) * (Magnification / magn));
            return new Quadrilateral(newXMin, newXMax, newYMin, newYMax, XRes, YRes);
        }

        internal Quadrilateral FromZoomedMag(double zoomFactor)
        {
            double newXMin = XMid + ((XMin - XMid) / zoomFactor);
            double newXMax = XMid + ((XMax - XMid) / zoomFactor);
            double newYMin = YMid + ((YMin - YMid) / zoomFactor);
            double newYMax = YMid + ((YMax - YMid) / zoomFactor);
            return new Quadrilateral(newXMin, newXMax, newYMin, newYMax, XRes, YRes);
        }

        internal Quadrilateral FromNewMid(double xMid, double yMid)
        {
            double newXMin = xMid + (XMin - XMid);
            double newXMax = xMid + (XMax - XMid);
            double newYMin = yMid + (YMin - YMid);
            double newYMax = yMid + (YMax - YMid);
            return new Quadrilateral(newXMin, newXMax, newYMin, newYMax, XRes, YRes);
        }

        internal Quadrilateral FromNewRes(int res)
        {
            return new Quadrilateral(XMin, XMax, YMin, YMax, res);
        }

        /// <summary>
        /// Generates a standardised, extended, quad
        /// </summary>
        /// <param name="master"></param>
        /// <param name="factor"></param>
        /// <returns></returns>
        internal Quadrilateral ZoomTowardsMaster(Quadrilateral master, double factor)
        {
            double[] xValues = getZoomToResEdge(master.XMin, this.XMin, this.XMax, master.XMax, factor);
            double[] yValues = getZoomToResEdge(master.YMin, this.YMin, this.YMax, master.YMax, factor);
            return FromSubset(xValues[0], xValues[1], yValues[0], yValues[1], true);
        }


        /// <summary>
        /// The resulting resolution is rebuilt from the larger of resX and resY, so the other axis
        /// comes from the widened extent, not the request.
        /// </summary>
        internal Quadrilateral FromNewAspectRatio(int resX, int resY)
        {
            // The resolution you get isn't accurate necessarily - but at least it ought to be bigger and not too much bigger and compensated small
            // for in the help file
            int res = resX > resY ? resX : resY;

            double oldAspect = (double)(XRes) / (YRes);
            double newAspect = (double)resX / resY;


            double newYMin = YMin;
            double newYMax = YMax;
            double newXMin = XMin;
            double newXMax = XMax;

            // The short axis is stretched about the centre so the old region stays fully visible.
            if (oldAspect > newAspect)
            {
                double distToMiddle = YMax - YMid;

                newYMin = YMid - (distToMiddle * oldAspect / newAspect);
                newYMax = YMid + (distToMiddle * oldAspect / newAspect);

            }
            else if (newAspect > oldAspect)
            {
                double distToMiddle = XMax - XMid;

                newXMin = XMid - (distToMiddle * newAspect / oldAspect);
                newXMax = XMid + (distToMiddle * newAspect / oldAspect);
            }

            return new Quadrilateral(newXMin, newXMax, newYMin, newYMax, res);
        }

        /// <summary>
        /// Centre on the image we want to zoom towards.  Get the distance from the centre of thsi image to the
        /// edge on each axis we need.  Then work out the distance if it had floated to the middle (ratio), then
        /// convert that to the correct factor of this master.  We only have to do this once, as we will always
        /// zoom in on the same quad
        /// </summary>
        /// <param name="masterXMin"></param>
        /// <param name="thisXMin"></param>
        /// <param name="thisXMax"></param>
        /// <param name="masterXMax"></param>
        /// <param name="factor"></param>
        /// <returns></returns>
        private double[] getZoomToResEdge(double masterXMin, double thisXMin, double thisXMax, double masterXMax, double factor)
        {
            // Variable names as if around 0
            double rightDist = thisXMin - masterXMin;
            double leftDist = masterXMax - thisXMax;

            // We may get de-synchronisation here as the images are the same number of blocks
            // but not the same dimension, so the divider ratio is not what would be expected
            // in the classical situation.  Let us not worry about this as far as is possible.

            if ((leftDist + rightDist) == 0)
            {
                leftDist = 1;
                rightDist = 1;
            }
            // get the ratio from the middle, 
            double mRatio = ((rightDist * thisXMax) + (leftDist * thisXMin)) / (leftDist + rightDist);
            // get the ratios back towards the ends
            double xMin = mRatio - ((mRatio - thisXMin) * factor);
            double xMax = mRatio + ((thisXMax - mRatio) * factor);

            return new double[] { xMin, xMax };
        }

        public override string ToString()
        {
            return "Quadliteral: " +
                    "x [" + XMin + "," + XMax + "]; " +
                    "y[" + YMin + "," + YMax + "]; " +
                    "Resolution " + XRes + " x " + YRes + ".";
        }

        private double ceiling(double inputValue)
        {
            return Math.Ceiling(inputValue - 0.001);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Quadrilateral))
            {
                return false;
            }
            Quadrilateral q = ((Quadrilateral)obj);
            return (q.XMin == XMin && q.XMax == XMax && q.YMin == YMin && q.YMax == YMax && q.XRes == XRes && q.YRes == YRes);
        }
        public override int GetHashCode()
        {
            // Equal quads share a resolution, so this hash agrees with Equals even though it
            // ignores the coordinates.
            return XRes * YRes;
        }

        internal Obrilia.Mandel.Serialize.Quadrilateral GetSerialisedQuadrilateral()
        {
            // Only the larger resolution is saved, so loading rebuilds the other axis through the
            // public constructor.
            return new Obrilia.Mandel.Serialize.Quadrilateral { XMin = XMin, XMax = XMax, YMin = YMin, YMax = YMax, Res = Res, BlockSize = 1 };
        }

        internal Point GetCoordsFromLocation(Tuple<double,double> location)
        {
            double xMid = location.Item1;
            double yMid = location.Item2;
            // This inverts the indexer, rounding a complex location to the nearest pixel; the
            // result may lie outside 0..Res-1.
            return new Point
                ((int)Math.Round((xMid - XMin) / Step)
                , (int)Math.Round((yMid - YMin) / Step));
        }
    }
}

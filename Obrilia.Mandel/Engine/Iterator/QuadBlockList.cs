/*
 * Cuts an image of xRes by yRes pixels into a grid of xBlockCount by yBlockCount QuadBlocks. Every
 * block gets the rounded-down share of the width and height, and the last column and row absorb
 * the remainder. Enumeration walks the grid column by column, and the indexer gives range-checked
 * access by grid position.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Obrilia.Mandel.Engine.Iterator
{
    // Define an object to hold a list of quad blocks
    internal class QuadBlockList : IEnumerable<QuadBlock>
    {
        private int xBlockCount;
        private int yBlockCount;
        private QuadBlock[,] allBlocksArray;

        internal QuadBlockList(int xRes, int yRes, int xBlockCount, int yBlockCount)
        {
            this.xBlockCount = xBlockCount;
            this.yBlockCount = yBlockCount;

            // Take 1000 pixels over 3 blocks: the size is 333 and the starts are 0, 333 and 666.
            // The last block gets 1000-666 = 334, so the blocks still cover every pixel.
            int xBlockResolution = (int)Math.Floor((float)xRes/xBlockCount);
            int yBlockResolution = (int)Math.Floor((float)yRes/yBlockCount);

            this.allBlocksArray = new QuadBlock[xBlockCount, yBlockCount];

            for (int i = 0; i < xBlockCount; i++)
            {
                for (int j = 0; j < yBlockCount; j++)
                {
                    QuadBlock block = new QuadBlock(xBlockResolution*i,
                                                    yBlockResolution*j,
                                                    (i == xBlockCount-1) ? xRes-(xBlockResolution*i) : xBlockResolution,
                                                    (j == yBlockCount-1) ? yRes-(yBlockResolution*j) : yBlockResolution,
                                                    xRes,
                                                    yRes);
                    allBlocksArray[i,j] = block;
                }
            }
        }

        public IEnumerator<QuadBlock> GetEnumerator() 
        {
            // The x index is the outer loop, so sequential processing finishes each column of
            // blocks before moving right.
            for (int i = 0; i < xBlockCount; i++)
            {
                for (int j = 0; j < yBlockCount; j++)
                {
                    yield return allBlocksArray[i,j];
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator() 
        {
            return GetEnumerator();
        }

        internal QuadBlock this[int x, int y]
        {
            get
            {
                // The check throws with both the requested position and the grid size, rather than
                // leaving the array access to fail with a bare index error.
                if (x<0 || y<0 || x>=xBlockCount || y>=yBlockCount)
                {
                    throw new IndexOutOfRangeException("(" + x + ", " + y + ") is out of range for a block-set that has size (" + xBlockCount + ", " + yBlockCount + ")");
                }
                return allBlocksArray[x,y];
            }
        }

        internal int XBlockCount { get { return xBlockCount;} }
        internal int YBlockCount { get { return yBlockCount;} }
    }
}

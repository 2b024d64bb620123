/*
 * Spreads out points that lie closer together than a minimum distance. It gathers close points
 * into groups and lays each group out as a grid centred on the mean of its members' starting
 * positions. MakeSpace keeps the squared distance of every pair in an unmanaged N×N matrix of
 * doubles, and UpdateDistanceToOtherMapSymbols fills the cells whose row index is lower than the
 * column index. Each pass finds the too-close pairs, merges them into groups from the closest pair
 * upward, rearranges the groups touched in that pass and refreshes the moved points' distances,
 * repeating until no pair is too close. The new positions are then written back into the caller's
 * array.
 */
using System;
using System.Runtime.InteropServices;
using System.Linq;
using System.Collections.Generic;

namespace CytaRix.GIS
{
    public class PointSpacer
    {
        /// <summary>
        /// pntOrg keeps the starting position for the group midpoint, while pntNew is the position
        /// being moved. An iGroupNo of 0 means ungrouped, and a group number persists across
        /// passes.
        /// </summary>
        private class PointInfo
        {
            public int iGroupNo;
            public Point2D pntOrg;
            public Point2D pntNew;

            public PointInfo(Point2D pntOrg)
            {
                iGroupNo = 0;
                this.pntOrg = new Point2D(pntOrg.X, pntOrg.Y);
                this.pntNew = new Point2D(pntOrg.X, pntOrg.Y);
            }
        }

        /// <summary>
        /// Used as a pair of matrix cell index and squared distance.
        /// </summary>
        class Edge<T1, T2>
        {
            public Edge() { }
            public Edge(T1 item1, T2 item2) { Item1 = item1; Item2 = item2; }

            public T1 Item1 { get; set; }
            public T2 Item2 { get; set; }
        }

        /// <summary>
        /// dfMinDistance is in meters when bPointsAreLatLong is set and in coordinate units
        /// otherwise. The points in aPoints are replaced in place.
        /// </summary>
        public static unsafe void MakeSpace(Point2D[] aPoints, bool bPointsAreLatLong, double dfMinDistance)
        {
            #region Pre-calculate
            double dfAvgLat = 0;
            PointInfo[] aPointInfo = new PointInfo[aPoints.Length];

            for (int i = 0; i < aPoints.Length; i++)
            {
                aPointInfo[i] = new PointInfo(aPoints[i]);
                // Y is averaged as a latitude, and that single average sets the longitude scale
                // for every point.
                dfAvgLat += aPoints[i].Y;
            }
            dfAvgLat /= aPoints.Length;
            double dfMetersPerUnitNS = 1;
            double dfMetersPerUnitEW = 1;

            if (bPointsAreLatLong)
            {
                dfMetersPerUnitNS = Point2D.GetApproxMetersPerLatitude();
                dfMetersPerUnitEW = Point2D.GetApproxMetersPerLongitude(dfAvgLat);
            }
            // One 8-byte double per ordered pair, so the matrix grows with the square of the point
            // count.
            int iMaxLength = aPoints.Length * aPoints.Length;
            int iAllocSize = 8 * iMaxLength;

            IntPtr pArray = new IntPtr();
            #endregion

            try
            {
                #region (Unsafe) pArray initialization
                unsafe
                {
                    pArray = Marshal.AllocHGlobal(iAllocSize);

                    double* padfPointSquaredDistances = (double*)pArray.ToPointer();

                    for (int i = 0; i < iMaxLength; i++)
                    {
                        // The large starting value stays in the diagonal and lower-triangle cells,
                        // which are never written, so they never fall below the threshold.
                        padfPointSquaredDistances[i] = 9000000000.0;
                    }

                    for (int i = 0; i < aPoints.Length; i++)
                    {
                        // Passing true writes each pair once, from its lower index, which fills
                        // the whole upper triangle.
                        UpdateDistanceToOtherMapSymbols(aPointInfo, i, padfPointSquaredDistances, dfMetersPerUnitNS, dfMetersPerUnitEW, true);
                    }
                }
                #endregion

                double dfMinDistance2 = dfMinDistance * dfMinDistance;
                int iRunningGroupCount = 1;
                while (true)
                {
                    List<Edge<int, double>> lstInvalidDistance = new List<Edge<int, double>>();
                    unsafe
                    {
                        double* padfPointSquaredDistances = (double*)pArray.ToPointer();

                        // Every cell below the squared minimum distance marks a pair that is too
                        // close.
                        for (int i = 0; i < iMaxLength; i++)
                        {
                            if (padfPointSquaredDistances[i] < dfMinDistance2)
                            {
                                lstInvalidDistance.Add(new Edge<int, double>(i, padfPointSquaredDistances[i]));
                            }
                        }
                    }

                    if (lstInvalidDistance.Count == 0)
                    {
                        break;
                    }

                    // Holds only the groups created or grown in this pass; only these are laid out
                    // again below.
                    Dictionary<int, HashSet<int>> dicGroup = new Dictionary<int, HashSet<int>>();

                    // sort order by distance
                    foreach (var entry in lstInvalidDistance.OrderBy(tupleTmp => tupleTmp.Item2))
                    {
                        // The cell index holds the pair: for 5 points, cell 13 is row 2, column 3.
                        int iJoinPoint = entry.Item1;

                        int i = iJoinPoint / aPoints.Length;
                        int j = iJoinPoint % aPoints.Length;

                        // Group 0 means ungrouped. The higher group number survives a merge and
                        // the lower one is folded into it.
                        int iGroupNoMergeTo = Math.Max(aPointInfo[i].iGroupNo, aPointInfo[j].iGroupNo);
                        int iGroupNoMergeFrom = Math.Min(aPointInfo[i].iGroupNo, aPointInfo[j].iGroupNo);


                        // A pair already in the same nonzero group needs no merge.
                        if (iGroupNoMergeFrom == 0 || iGroupNoMergeFrom != iGroupNoMergeTo)
                        {
                            if (iGroupNoMergeTo == 0)
                            {
                                // Two ungrouped points start a new group number.
                                iGroupNoMergeTo = iRunningGroupCount++;
                            }

                            if (iGroupNoMergeFrom > 0)
                            {
                                dicGroup.Remove(iGroupNoMergeFrom);
                            }

                            // The set is replaced with an empty one here and filled with members
                            // after all pairs are merged.
                            dicGroup[iGroupNoMergeTo] = new HashSet<int>();

                            aPointInfo[i].iGroupNo = iGroupNoMergeTo;
                            aPointInfo[j].iGroupNo = iGroupNoMergeTo;

                            if (iGroupNoMergeFrom > 0)
                            {
                                // Relabels every member of the absorbed group, including points
                                // grouped in earlier passes.
                                foreach (var pntInfoTmp in aPointInfo.Where(pntInfoTmp => pntInfoTmp.iGroupNo == iGroupNoMergeFrom))
                                {
                                    pntInfoTmp.iGroupNo = iGroupNoMergeTo;
                                }
                            }
                        }
                    }

                    // Adds every point carrying a touched group number, including members from
                    // earlier passes, so whole groups are rearranged.
                    for (int i = 0; i < aPointInfo.Length; i++)
                    {
                        if (aPointInfo[i].iGroupNo > 0)
                        {
                            HashSet<int> set;

                            if (dicGroup.TryGetValue(aPointInfo[i].iGroupNo, out set))
                            {
                                set.Add(i);
                            }
                        }
                    }

                    foreach (var kvp in dicGroup)
                    {
                        int[] aKeysInGroup = kvp.Value.OrderBy(i => i).ToArray();
                        
                        // Averages the starting positions, not the current ones, so a rearranged
                        // group stays centred where its points began.
                        Point2D orgMidPoint = new Point2D(0, 0);
                        foreach(int iIndex in aKeysInGroup)
                        {
                            orgMidPoint.X += aPointInfo[iIndex].pntOrg.X;
                            orgMidPoint.Y += aPointInfo[iIndex].pntOrg.Y;
                        }

                        orgMidPoint.X /= aKeysInGroup.Length;
                        orgMidPoint.Y /= aKeysInGroup.Length;

                        // The column count is the ceiling of the square root of the member count:
                        // 5 points give 3 columns, filled as a row of 3 and a row of 2.
                        int iMaxColSize = (int)(Math.Ceiling(Math.Sqrt(aKeysInGroup.Length)) + 0.5);
                        int iCurRow = 0;
                        int iCurCol = 0;
                        Point2D newMidPoint = new Point2D(0, 0);
                        // The lowest-index member's current position anchors the grid; it sits at
                        // column 0, row 0 and so is not moved by the loop below.
                        PointInfo pntInfoFirst = aPointInfo[aKeysInGroup[0]];

                        foreach (int iIndex in aKeysInGroup)
                        {
                            // Deterministically arrange the groups in rows and cols
                            PointInfo pntInfo = aPointInfo[iIndex];
                            // Steps are 1.01 times the minimum distance, converted to coordinate
                            // units. Columns run toward larger X and rows toward smaller Y. With
                            // lat/long points and a 10 m minimum, a row step is 10.1 /
                            // MetersPerDegree degrees.
                            pntInfo.pntNew.X = pntInfoFirst.pntNew.X + iCurCol * dfMinDistance * 1.01 / dfMetersPerUnitEW;
                            pntInfo.pntNew.Y = pntInfoFirst.pntNew.Y - iCurRow * dfMinDistance * 1.01 / dfMetersPerUnitNS;

                            newMidPoint.X += pntInfo.pntNew.X;
                            newMidPoint.Y += pntInfo.pntNew.Y;

                            if (++iCurCol == iMaxColSize)
                            {
                                iCurCol = 0;
                                iCurRow++;
                            }
                        }

                        newMidPoint.X /= aKeysInGroup.Length;
                        newMidPoint.Y /= aKeysInGroup.Length;

                        foreach (int iIndex in aKeysInGroup)
                        {
                            PointInfo pntInfo = aPointInfo[iIndex];
                            // Move according to difference of midpoint
                            pntInfo.pntNew.X += (orgMidPoint.X - newMidPoint.X);
                            pntInfo.pntNew.Y += (orgMidPoint.Y - newMidPoint.Y);

                            // Passing false refreshes the pairs with both lower and higher
                            // indices, because the point moved relative to all of them.
                            UpdateDistanceToOtherMapSymbols(aPointInfo, iIndex, (double*)pArray.ToPointer(),
                                                            dfMetersPerUnitNS, dfMetersPerUnitEW, false);
                        }
                    }
                }

                for (int i = 0; i < aPoints.Length; i++)
                {
                    // Calling SetPoint on an array element of a struct type changes the element
                    // itself, so the caller's array receives the new positions.
                    aPoints[i].SetPoint(aPointInfo[i].pntNew.X, aPointInfo[i].pntNew.Y);
                }
            }
            
            finally
            {
                // Runs on normal exit and on exceptions, so the unmanaged matrix is released
                // either way.
                if (pArray != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pArray);
                }
            }
        }

        /// <summary>
        /// Writes the squared distance from point iIndex to the points with higher indices, and to
        /// lower ones too when bOnlyToHigher is false. X differences are scaled by the EW factor
        /// and Y differences by the NS factor, and the distances are measured from pntNew.
        /// </summary>
        private static unsafe void UpdateDistanceToOtherMapSymbols(PointInfo[] aPointInfo, int iIndex, double* padfPointSquaredDistances, double dfMetersPerUnitNS, double dfMetersPerUnitEW, bool bOnlyToHigher)
        {
            for (int i = iIndex + 1; i < aPointInfo.Length; i++)
            {
                double dfNSMetersLength = (aPointInfo[iIndex].pntNew.X - aPointInfo[i].pntNew.X) * dfMetersPerUnitEW;
                double dfEWMetersLength = (aPointInfo[iIndex].pntNew.Y - aPointInfo[i].pntNew.Y) * dfMetersPerUnitNS;

                // The cell is always row = lower index, column = higher index, the same layout
                // MakeSpace decodes.
                padfPointSquaredDistances[iIndex * aPointInfo.Length + i] = dfNSMetersLength * dfNSMetersLength + dfEWMetersLength * dfEWMetersLength;
            }

            if (!bOnlyToHigher)
            {
                for (int i = 0; i < iIndex; i++)
                {
                    double dfNSMetersLength = (aPointInfo[iIndex].pntNew.X - aPointInfo[i].pntNew.X) * dfMetersPerUnitEW;
                    double dfEWMetersLength = (aPointInfo[iIndex].pntNew.Y - aPointInfo[i].pntNew.Y) * dfMetersPerUnitNS;

                    // Here iIndex is the higher index, so it is the column and i is the row.
                    padfPointSquaredDistances[i * aPointInfo.Length + iIndex] = dfNSMetersLength * dfNSMetersLength + dfEWMetersLength * dfEWMetersLength;
                }
            }
        }
    }
}

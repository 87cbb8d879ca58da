/*
 * Extension methods that classify, compare and convert grid geometry. Orders are split into
 * boundary and non-boundary sets, checked for validity, kind and level, and matched to levels
 * through their rounded min/max Z. Shipments and Orders are turned into NodeSet results by
 * weighted averaging, and lists of Document2 items are sorted into five condition buckets. Nearly
 * every method first converts its input with ToPolyline and then works on that polyline's points,
 * normal, area or centroid. Null input is mostly logged and answered with false, null or -1 rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;
using Valuation;
using App.Geometry;
using App.Models4;
using App.Configuration;
using App.Graph2;
using App.Contracts3;
using Measurement.Aggregation;
using Diagnostics;
using Geometry.Sections;
using Records4;
using Elements2;
using App.Charts;
using Models;
using App.Model.Records;
using Model;
using Sample = Models.Sample;
using ShapeExtensions = Geometry.Sections.ShapeExtensions;

namespace Analysis
{
    public static partial class GeometryExtensions
    {
        #region 比较两个网格的几何是否相同
        #endregion

        #region 把相邻的网格分成两个部分
        /// <summary>
        /// Each Order is probed twice, at its centroid shifted 0.01 along its polygon normal in
        /// both directions, and every probe is tested against every group from GroupByLabel. Orders
        /// with at most one hit go to First and those with two or more go to Second. For example,
        /// one hit above in group A and one below in group B gives a count of 2 and the Order goes
        /// to Second. Two hits inside the same group also count as 2.
        /// </summary>
        public static PairHolder<List<Order>, List<Order>> SplitByDuplicateCrossing(this List<Order> aa)
        {
            List<List<Order>> ab = GroupByLabel(aa);//分离出单独的网格多边形

            List<Order> ac = new List<Order>();//邻边集合
            List<Order> ad = new List<Order>();//不相邻集合

            foreach (Order af in aa)
            {
                // The 0.01 offset assumes the normal from PolygonNormal has unit length, so it is
                // a distance and not a scale.
                Contour ag = (Contour)ToPolyline(af);
                Vector3 ah = ag.PolygonNormal(1e-06);
                Vector3D ai = ag.PolyhedronCentroid(1e-06);
                Vector3D aj = ai + 0.01 * ah;//往法线方向去点

                Vector3D ak = ai - 0.01 * ah;//往法线方向去点

                int al = 0;//邻边计数
                foreach (List<Order> an in ab)
                {
                    if (IntersectsAnyPlane(an, aj, false, 1e-06))//在一个网格中检测到，则邻边计数加一
                    {
                        al++;
                        // The break leaves the whole group loop, so once the count reaches 2 the
                        // remaining groups are not tested.
                        if (al > 1)//在一个网格中发现检测位于边上，则认为这个几何位于整个区域的边上
                        {
                            break;//停止后续检测
                        }
                    }
                    
                    if (IntersectsAnyPlane(an, ak, false, 1e-06))//在一个网格中检测到，则邻边计数加一
                    {
                        al++;
                        if (al > 1)//在一个网格中发现检测位于边上，则认为这个几何位于整个区域的边上
                        {
                            break;//停止后续检测
                        }
                    }
                }

                // The rule is strict: exactly one hit, or none, keeps the Order in the
                // non-boundary list.
                if (al > 1) ac.Add(af); else ad.Add(af);//记录

            }

            return new PairHolder<List<Order>, List<Order>>() { First = ad, Second = ac };//返回非边、边界网格集
        }
        #endregion

        #region 按位置相同判断两个网格是否相同（暂时不考虑方向相同）
        /// <summary>
        /// Returns false for null input or a different point count; otherwise it returns true only
        /// when every point of the first polyline passes ContainsPlane against the second's points.
        /// Point order is ignored, and only the first-to-second direction is checked.
        /// </summary>
        public static bool HasSameCoordinates(this Order aa, Order ab)
        {
            if (aa == null || ab == null)
                return false;

            List<Vector3D> ac = ToPolyline(aa).AsPointList();
            List<Vector3D> ad = ToPolyline(ab).AsPointList();

            if (ac.Count != ad.Count)
                return false;

            // The &= accumulation does not short-circuit, so every point is tested even after a
            // mismatch.
            bool ae = true;
            foreach (Vector3D ak in ac)
                ae &= ContainsPlane(ad, ak);
            return ae;
        }
        #endregion

        #region 判断网格是否可用
        /// <summary>
        /// Null is logged and treated as unusable; any Priority other than Invalid or Deleted
        /// counts as usable.
        /// </summary>
        public static bool HasValidKind(this Order aa)
        {
            if (aa == null)
            {
                Logger.Error("判断是否可用错误：输入为空");
                return false;
            }

            return aa.Priority != UnitCode.Invalid && aa.Priority != UnitCode.Deleted;
        }
        #endregion

        #region 判断点在矢量左侧
        /// <summary>
        /// Uses the sign of the 2D cross product of (Second − First) and (point − First), ignoring
        /// Z. For the segment (0,0)→(1,0) and point (0,1): 1·1 − 0·0 = 1 &gt; 0 gives true.
        /// Collinear points give 0 and therefore false.
        /// </summary>
        public static bool IsLeftOfSegment(this LineSegment aa, Vector3D ab)
        {
            if (aa == null)
            {
                Logger.Error("判断点在矢量左侧错误：输入矢量为空");
                return false;
            }

            if (ab == null)
            {
                Logger.Error("判断点在矢量左侧错误：输入点为空");
                return false;
            }

            return (aa.Second.X - aa.First.X) * (ab.Y - aa.First.Y) - (aa.Second.Y - aa.First.Y) * (ab.X - aa.First.X) > 0;
        }
        #endregion

        #region 判断lod是否为0.01的几何体
        /// <summary>
        /// True only when both the rounded minimum and maximum Z of the polyline lie within
        /// ab.Amount ± ac.
        /// </summary>
        public static bool IsAtLevel(this Polyline aa, ValuedSetting ab, double ac = 1e-06)
        {
            if (aa == null || ab == null)
            {
                Logger.Error("混凝土LOD判断输入不能是空值");
                return false;
            }
            // GetMinY and GetMaxY round to 3 decimals before this comparison. With Amount 3 and a
            // point at Z 3.0004, the value rounds to 3.0 and passes.
            double ad = aa.GetMinY();
            double ae = aa.GetMaxY();
            return ad >= (ab.Amount - ac) && ae <= (ab.Amount + ac);
        }
        #endregion

        #region 判断EM网格为最上层结构
        /// <summary>
        /// Only Drawing and CrossZone return true; the list is rebuilt on each call.
        /// </summary>
        public static bool IsSupportedKind(this UnitCode aa)
        {
            //绘图、跨区

            List<UnitCode> ab = new List<UnitCode>()
                {
                    UnitCode.Drawing,
                    UnitCode.CrossZone
                };

            return ab.Contains(aa);
        }

        public static bool IsSupportedKind(this Order aa)
        {
            if (aa == null)
            {
                Logger.Error("输入值为空");
                return false;
            }

            return aa.Priority.IsSupportedKind();
        }
        #endregion

        #region 多边形封闭性检测

        #endregion

        #region 列表按状态记性分类
        /// <summary>
        /// Returns null for a null list and skips null items. An item whose Attributes is null goes
        /// only to Fifth. Any other item can land in several of Second (zero-length region), Third
        /// (length within ±ac) and Fourth (not closed within ad) at once. It reaches First only
        /// when none of those checks fire. For example, an open item with a zero-length region
        /// appears in both Second and Fourth.
        /// </summary>
        public static QuintHolder<List<Document2>, List<Document2>, List<Document2>, List<Document2>, List<Document2>> PartitionByCondition(this List<Document2> aa, double ab = 1e-06, double ac = 1e-06, double ad = 1e-06)
        {
            if (aa == null)
            {
                Logger.Error("RR集合分类错误：输入为空");
                return null;
            }

            List<Document2> ae = new List<Document2>();
            List<Document2> af = new List<Document2>();
            List<Document2> ah = new List<Document2>();
            List<Document2> ai = new List<Document2>();
            List<Document2> aj = new List<Document2>();
            foreach (Document2 an in aa)
            {
                if (an == null) continue;

                // This check must come before the others, because GetLength and IsClosedLoop
                // dereference Attributes.
                if(an.Attributes == null)
                {
                    aj.Add(an);
                    continue;
                }

                // The flag stays true only if no failure bucket received the item.
                bool ao = true;
                if (ShapeExtensions.HasZeroLengthOfRegion(an, ab))
                {
                    af.Add(an);
                    ao = false;
                }

                double ap = ShapeExtensions.GetLength(an.Attributes);

                if (ap >= 0 - ac && ap <= 0 + ac)
                {
                    ah.Add(an);
                    ao = false;
                }

                if (!an.Attributes.IsClosedLoop(ad))
                {
                    ai.Add(an);
                    ao = false;
                }

                if (ao)
                {
                    ae.Add(an);
                }
            }

            return new QuintHolder<List<Document2>, List<Document2>, List<Document2>, List<Document2>, List<Document2>>() { First = ae, Second = af, Third = ah, Fourth = ai, Fifth = aj };
        }
        #endregion

        #region 判断地理坐标系是否有效
        /// <summary>
        /// Left is bounded to [−90, 90], Top to [−180, 180], Right to [−413, 8848] and Bottom to
        /// [−12, 12], all inclusive. The first bound that fails is logged and returns false.
        /// </summary>
        public static bool IsValidCoordinate(this Box aa)
        {
            if (aa == null)
            {
                Logger.Error("地理坐标系有效判断失败：输入对象空值");
                return false;
            }

            if (aa.Left < -90 || aa.Left > 90)
            {
                Logger.Error("地理坐标系有效判断失败：纬度超出[-90, 90]");
                return false;
            }

            if (aa.Top < -180 || aa.Top > 180)
            {
                Logger.Error("地理坐标系有效判断失败：纬度超出[-180, 180]");
                return false;
            }

            if (aa.Right < -413 || aa.Right > 8848)//珠峰：8848m，马里亚纳海沟：11034m
            {
                Logger.Error("地理坐标系有效判断失败：高程超出[-413, 8848]");
                return false;
            }

            if (aa.Bottom < -12 || aa.Bottom > 12)
            {
                Logger.Error("地理坐标系有效判断失败：时区超出[-12, 12]");
                return false;
            }

            return true;
        }
        #endregion

        #region 根据EM网格中的最大最小高程值匹配标高
        /// <summary>
        /// Returns the first level whose Amount lies strictly between the Order's rounded min and
        /// max Z. With Z spanning 0 to 3 and levels [0, 3, 1.5], only 1.5 qualifies, because levels
        /// equal to either extreme are excluded. If nothing qualifies, the result is null.
        /// </summary>
        public static ValuedSetting FindMatchingLevel(this Order aa, IEnumerable<ValuedSetting> ab)
        {
            if (aa == null)
            {
                Logger.Error("匹配标高基类错误：输入几何体为空");
                return null;
            }

            double ac = aa.GetMinY();
            double ad = aa.GetMaxY();

            ValuedSetting ae = ab.Where(af => af.Amount > ac && af.Amount < ad).FirstOrDefault();
            return ae;
        }

        #endregion

        #region 标高基类列表整理
        #endregion

        #region 判断两个点是否相等
        /// <summary>
        /// True when at least two of the three components are exactly equal (X and Y, X and Z, or Y
        /// and Z), compared with == and no tolerance. (1,2,3) against (1,5,3) matches on X and Z
        /// and returns true. (1,2,3) against (4,2,5) matches only Y and returns false.
        /// </summary>
        public static bool ShareCoordinate(this Vector3D aa, Vector3D ab)
        {
            if (aa == null || ab == null)
            {
                Logger.Error("判断点相等输入异常：有空值");
                return false;
            }

            bool ac = false;
            if (aa.X == ab.X)
            {
                if (aa.Y == ab.Y) ac = true;
                else if (aa.Z == ab.Z) ac = true;
            }
            else if (aa.Y == ab.Y && aa.Z == ab.Z)
                ac = true;

            return ac;
        }
        #endregion

        #region 地理坐标系转空间曲面

        /// <summary>
        /// Builds one curve each from Sender and Receiver and blends them with
        /// PortfolioAggregator.WeightedAverage. The weights are outline areas scaled by each side's
        /// converted value. For an outline of area 10, Returns of area 4, Receiver 2 and Sender 3:
        /// the Receiver weight is 4·2 = 8 and the Sender weight is (10 − 4)·3 = 18.
        /// </summary>
        public static NodeSet ToGeometry(this Shipment aa)
        {
            if (aa == null)
            {
                Logger.Error("将子网格转化为几何体失败：网格数据异常");
                return null;
            }

            if (aa.Receiver == null && aa.Sender == null)
            {
                Logger.Error("将子网格转化为几何体失败：h0和h1边界线都缺失");
                return null;
            }

            List<NodeSet> ab = new List<NodeSet>();
            List<double> ac = new List<double>();

            double ad = 0;
            double ae = 0;
            if (aa.Receiver != null)//获取有效厚度
            {
                // With a non-empty Returns, the outline area is split: the Returns part is
                // weighted by Receiver and the remainder by Sender.
                if (aa.Returns != null && aa.Returns.Count != 0)
                {
                    double ak = ((Contour)ToPolyline(aa.Returns)).Area(1e-06);//局部厚度
                    ad = ak * aa.Receiver.ConvertedValueToDouble();//起始面厚度
                    ae = (((Contour)ToPolyline(aa)).Area(1e-06) - ak) * aa.Sender.ConvertedValueToDouble();//终止面厚度
                }
                else
                {
                    ad = ((Contour)ToPolyline(aa)).Area(1e-06) * aa.Receiver.ConvertedValueToDouble();//起始面厚度
                }

            }
            // Without a Receiver the whole outline area is weighted by the Sender value.
            else ae = ((Contour)ToPolyline(aa)).Area(1e-06) * aa.Sender.ConvertedValueToDouble();

            // A side is included only when it exists and its converted value exceeds 1e-06. Sender
            // is added before Receiver, so the curve list and the weight list stay aligned index
            // by index.
            if (aa.Sender != null && aa.Sender.ConvertedValueToDouble() > 1e-06)
            {
                ab.Add(aa.Sender.ToCurveFromConvertedValue());
                ac.Add(ae);
            }

            if (aa.Receiver != null && aa.Receiver.ConvertedValueToDouble() > 1e-06)
            {
                ab.Add(aa.Receiver.ToCurveFromConvertedValue());
                ac.Add(ad);
            }

            // Reached when both values are at or below the threshold, even though at least one
            // side is present.
            if (ab.Count == 0)
            {
                Logger.Error("将子网格转化为几何体失败：h0和h1边界线都缺失");
                return null;
            }

            return PortfolioAggregator.WeightedAverage(ab, ac, null);
        }
        #endregion

        #region 获取y方向的坐标
        /// <summary>
        /// The extreme is taken over the Z component of each point. The -1e10 start value is what
        /// comes back, rounded, for an empty point list.
        /// </summary>
        public static double GetMaxY(this Polyline aa, int ab = 3)
        {
            List<Vector3D> ac = aa.AsPointList();
            double ad = -10000000000;
            foreach (Vector3D af in ac)
                ad = Math.Max(ad, af.Z);
            // ab is the number of decimals kept. The default of 3 means 2.71828 becomes 2.718.
            return Math.Round(ad, ab);
        }

        /// <summary>
        /// A null Order is logged and answered with -1, which is returned exactly like a real
        /// height of -1.
        /// </summary>
        public static double GetMaxY(this Order aa, int ab = 3)
        {
            if (aa == null)
            {
                Logger.Error("获取网格最大边界值失败：输入值为空");
                return -1;
            }

            return ToPolyline(aa).GetMaxY(ab);
        }

        public static double GetMaxY(this Shipment aa, int ab = 3)
        {
            if (aa == null)
            {
                Logger.Error("获取子网格最大边界值失败：输入值为空");
                return -1;
            }

            return ToPolyline(aa).GetMaxY(ab);
        }

        /// <summary>
        /// Mirrors GetMaxY, with a start value of +1e10 and Math.Min over Z.
        /// </summary>
        public static double GetMinY(this Polyline aa, int ab = 3)
        {
            List<Vector3D> ac = aa.AsPointList();
            double ad = 10000000000;
            foreach (Vector3D af in ac)
                ad = Math.Min(ad, af.Z);
            return Math.Round(ad, ab);
        }

        public static double GetMinY(this Order aa, int ab = 3)
        {
            if (aa == null)
            {
                Logger.Error("获取网格最小边界值失败：输入值为空");
                return -1;
            }

            return ToPolyline(aa).GetMinY(ab);
        }

        public static double GetMinY(this Shipment aa, int ab = 3)
        {
            if (aa == null)
            {
                Logger.Error("获取子网格最小边界值失败：输入值为空");
                return -1;
            }

            return ToPolyline(aa).GetMinY(ab);
        }
        #endregion

        #region 返回原始对象不存在的空对象
        /// <summary>
        /// Always returns a fresh empty Shipment, whatever the argument is, including null.
        /// </summary>
        public static IPersistable CreateEmptyRecord(this Order aa)
        {
            return new Shipment();
        }
        #endregion

        #region 判断点在区域内或者区域上

        #endregion

        #region 筛选无效网格
        /// <summary>
        /// Keeps, in their original order, the groups for which HasRedundantContacts is false. The
        /// input list is not modified.
        /// </summary>
        public static List<List<Order>> RemoveClosedChains(this List<List<Order>> aa)
        {
            List<List<Order>> ab = new List<List<Order>>();//用于记录有效网格

            foreach (List<Order> ad in aa)
            {
                if (!HasRedundantContacts(ad, 1e-06)) ab.Add(ad);//检查网格的有效性
            }

            return ab;
        }
        #endregion

        #region 筛选特定类型的网格
        public static List<Container> FilterByType(this List<Container> aa, Type ab)
        {
            // Type.IsInstanceOfType also accepts derived types and implemented interfaces, and
            // rejects null items.
            return aa.Where(ac => ab.IsInstanceOfType(ac)).ToList();//用来解决无类型判定
        }
        #endregion

        #region 列表整理

        /// <summary>
        /// Concatenates every Order's Shipments in list order, skipping Orders whose Shipments list
        /// is null.
        /// </summary>
        public static List<Shipment> FlattenChildren(this List<Order> aa)
        {
            List<Shipment> ab = new List<Shipment>();
            foreach (Order ad in aa)//循环列进行整理
                if (ad.Shipments != null) ab.AddRange(ad.Shipments);
            return ab;
        }

        /// <summary>
        /// Creates one new Shipment per binding. Description comes from Name and Items from the
        /// parent's link list. Returns is set only when ToSegmentList yields a list, and Status is
        /// Contract only for ContractRecord bindings.
        /// </summary>
        public static List<Shipment> ConvertToFeatures(this List<IParentBinding> aa)
        {
            List<Shipment> ab = new List<Shipment>();
            foreach (IParentBinding ad in aa)
            {
                Shipment ae = new Shipment();
                ae.Description = ad.Name;
                ae.Items = ExpandAllToRecords(ad.Parent.AsLinkList());//起点
                if (ad.Parent.ToSegmentList() != null) ae.Returns = ExpandAllToRecords(ad.Parent.ToSegmentList());//终点
                ae.Status = ad is ContractRecord ? UnitRole.Contract : UnitRole.Standard;//记录该网格面是什么类型
                ab.Add(ae);
            }

            return ab;
        }
        #endregion

        #region 根据主轴信息获取局部坐标系
        /// <summary>
        /// Null is logged and returns null. LINQ's Cast throws InvalidCastException if
        /// ExpandInstrument yields any element that is not a Contact.
        /// </summary>
        public static List<Contact> GetChildLinks(this Shipment aa)
        {
            if (aa == null)
            {
                Logger.Error("根据线对象获取矩阵错误：输入对象为空");
                return null;
            }

            return ((Curve2)ToPolyline(aa)).ExpandInstrument().Cast<Contact>().ToList();
        }

        public static List<Contact> GetChildLinks(this Order aa)
        {
            if (aa == null)
            {
                Logger.Error("根据网格对象获取矩阵错误：输入对象为空");
                return null;
            }

            return ((Curve2)ToPolyline(aa)).ExpandInstrument().Cast<Contact>().ToList();
        }
        #endregion

        #region 获取日照角度

        //用东方作为基准线，逆时针是要求的日照朝向角（为什么是逆时针？因为北半球太阳要少晒北侧的建筑）
        public static double? GetBearingAngle(this Container aa, double ab = 0, bool ac = false)
        {
            // Null is logged and returns null.
            if (aa == null)
            {
                Logger.Error("参考建筑角朝向有误：输入建筑为空");
                return null;
            }

            // Adding π/2 turns the east-based input angle into the reference direction. With ab =
            // 0 the reference vector below becomes (cos π/2, sin π/2, 0) = (0, 1, 0).
            ab += 0.5 * Math.PI;//此处逆时针转90度

            // The XY plane through the origin, with a +Z normal, serves as the frame for the
            // signed-angle branch.
            Pose ad = GeometryFactory.CreatePlaneRay(GeometryFactory.CreatePoint(0, 0, 0), GeometryFactory.CreateVector(0, 0, 1));
            Vector3 ae = GeometryFactory.CreateVector(Math.Cos(ab), Math.Sin(ab), 0);
            Vector3 af = ((Contour)ToPolyline(aa)).PolygonNormal(1e-06);

            // A polygon normal with no XY part has no horizontal facing, so no bearing can be
            // measured.
            if (af.X == 0 && af.Y == 0)
            {
                Logger.Error("参考建筑角朝向有误：两个点重合了");
                return null;
            }

            // Zeroing Z projects the normal onto the horizontal plane, so only its horizontal
            // direction is compared with the reference vector.
            af.Z = 0;

            // When ac is true, 2π minus the plane-relative angle is returned; otherwise the plain
            // angle between the two vectors is returned.
            return ac ? 2 * Math.PI - ae.PlaneRelativeAngle(af, ad) : ae.VectorAngle(af);
        }
        #endregion

        /// <summary>
        /// Filters the entities by type with Cloner.FilterOfType, then casts each one with as. The
        /// same pattern is used for Shipment below.
        /// </summary>
        public static List<ValuedSetting> ToLevelList(this List<IEntity> aa)
        {
            aa = Cloner.FilterOfType(aa, typeof(ValuedSetting));
            List<ValuedSetting> ab = new List<ValuedSetting>();
            foreach (IEntity ad in aa)
                ab.Add(ad as ValuedSetting);
            return ab;
        }

        public static List<Shipment> ToFeatureList(this List<IEntity> aa)
        {
            aa = Cloner.FilterOfType(aa, typeof(Shipment));
            List<Shipment> ab = new List<Shipment>();
            foreach (IEntity ad in aa)
                ab.Add(ad as Shipment);
            return ab;
        }

        /// <summary>
        /// Picks a seed point, moves it onto or just inside the region if needed, lifts it 0.01
        /// along the polygon's normal and tests that point against the groups. A hit returns false;
        /// no hit returns true. Returns false early if no seed can be found, the polyline is not
        /// closed, or it has fewer than 3 vertices.
        /// </summary>
        public static bool IsOutsideGroups(this Polyline aa, List<Order> ab, double ac = 1e-06)
        {
            List<Vector3D> ad = new List<Vector3D>();

            // The fallbacks run in order: a feasible point, then the centroid, then the centroid
            // of the corners after CollapseClusters.
            Vector3D ae = aa.FindFeasiblePoint(false, ac);
            if (ae == null) ae = ((Contour)aa).PolyhedronCentroid(1e-06);
            if (ae == null) ae = App.Geometry.GeometryExtensions.CollapseClusters(aa.Corners, 1e-06).PointCentroid();
            if (ae == null) return false;//应该没有首个点都无法获取的可能
            // ad keeps this first seed for the region test, even if ae is moved later.
            ad.Add(ae);

            if (!aa.IsClosed2(1e-06)) return false;//判断是否多边形格式有效

            List<Vector3D> af = ((Contour)aa).GetVertices(ac, 1e-06);
            if (af.Count < 3) return false;//三角形最少得三个顶点

            // The plane is fitted from the first three vertices only.
            Pose ah = GeometryFactory.CreatePlaneFromPoints(af[0], af[1], af[2]);//三个点重新进行拟合平面

            // Flipping the normal when the outline is not counterclockwise about it makes the
            // later 0.01 lift follow the polygon's winding.
            if (!((Contour)aa).IsCounterClockwise(ah.Normal, ac))//使用新平面检测目前判断基础点是否在平面上，如果不是，则取反平面数据
                ah.Normal = -ah.Normal;

            if (!aa.IsWithinRegion(ad, false, ac))//查看点是否在面上
            {
                Vector3D ap = aa.ClosestPoint(ae);//求点到面的垂点
                Vector3 aq = new Vector3();//记录方向
                // The step direction runs from the seed toward its closest boundary point. If the
                // two coincide within 1e-9, it is instead the edge direction crossed with the
                // plane normal.
                if (ap.Distance(ae) > 1e-09) aq = ap - ae;
                else
                {
                    LineSegment ar = aa.FindMatchingPoint(ap);
                    aq = GeometryExtensions2.Normalize(ar.First - ar.Second).Cross(ah.Normal);
                }

                // The new point is 0.001 beyond the boundary point, along the chosen direction.
                ae = GeometryExtensions2.TranslateBy(ap, GeometryExtensions2.Normalize(aq) * 0.001);//初始化点往垂直面的法线方向偏移一点点

            }

            if (IntersectsAnyPlane(ab, GeometryExtensions2.TranslateBy(ae, ah.Normal * 0.01), false, 1e-06)) return false;//区域内部或本身网格不可用则点不在区域内或区域上

            return true;
        }

        /// <summary>
        /// Returns ab only when every point of the FindPeakSolution polyline has Z strictly within
        /// Amount ± 1e-06; otherwise it returns null. An empty point list leaves the flag true and
        /// returns ab.
        /// </summary>
        public static ValuedSetting FindMatchingLevel(this List<Order> aa, ValuedSetting ab)
        {
            Polyline ac = FindPeakSolution(aa, 1e-06);//获取整个区域多边形
            if (ac == null)
                return null;

            List<Vector3D> ad = ac.AsPointList();
            bool ae = true;
            // With Amount 3, a point at 3.0000005 passes, while one at 3.00001 makes the whole
            // check fail.
            foreach (Vector3D aj in ad)
                ae &= aj.Z > ab.Amount - 1e-06 && aj.Z < ab.Amount + 1e-06;

            if (!ae)//判断多段线上所有点的高程跟当前标高一致
            {
                return null;
            }

            return ab;
        }

        /// <summary>
        /// Null is logged and returns false; otherwise the check delegates to the polyline
        /// overload.
        /// </summary>
        public static bool IsOutsideGroups(this Order aa, List<Order> ab, double ac = 1e-06)
        {
            if (aa == null)
            {
                Logger.Error("验证点是否在整体区域内失败：输入对象EM网格为空");
                return false;
            }

            return ToPolyline(aa).IsOutsideGroups(ab, ac);
        }

        /// <summary>
        /// Levels are tried in list order, and the first that matches wins.
        /// </summary>
        public static ValuedSetting FindMatchingLevel(this List<Order> aa, List<ValuedSetting> ab)
        {
            foreach (ValuedSetting ad in ab)
            {
                ValuedSetting ae = aa.FindMatchingLevel(ad);
                if (ae != null) return ae;
            }

            return null;
        }

        /// <summary>
        /// Without shipments, the result is the Contact curve. With shipments, each shipment's
        /// geometry is blended in by weighted average. The base weight starts at ComputeWeight and
        /// each shipment's ComputeLength is subtracted from it. For a base of 100 and shipments of
        /// 20 and 30, the weights become [50, 20, 30].
        /// </summary>
        public static NodeSet ToGeometry(this Order aa)
        {
            if (aa == null)
            {
                Logger.Error("将网格转化为几何体失败：网格数据异常");
                return null;
            }

            // A missing Contact or a converted value below 1e-06 is rejected before any curve is
            // built.
            if (aa.Contact == null || aa.Contact.ConvertedValueToDouble() < 1e-06)
            {
                Logger.Error("将网格转化为几何体失败：边界线为空或终止线缺失");
                return null;
            }

            NodeSet ab = aa.Contact.ToCurveFromConvertedValue();//提取边界
            if (aa.Shipments != null && aa.Shipments.Count != 0)//若存在开洞则循环进行挖空
            {
                List<NodeSet> ah = new List<NodeSet>() { ab };
                List<double> ai = new List<double>() { ComputeWeight(aa) };//此处用来用来记录被洞使用掉的底
                foreach (Shipment ak in aa.Shipments)
                {
                    ah.Add(ak.ToGeometry());//增加开洞

                    double al = ComputeLength(ak);
                    ai.Add(al);//增加开洞对应高度
                    ai[0] -= al;//在基础单元中去除开洞占去的高度
                }
                return PortfolioAggregator.WeightedAverage(ah, ai, null);
            }
            else
            {
                return ab;//未检测到洞
            }
        }

        /// <summary>
        /// Null inputs are logged and return false. Otherwise the shapes are compared with
        /// IsSameShape at tolerance 1e-06.
        /// </summary>
        public static bool HasEqualGeometry(this Order aa, Order ab)
        {
            if (aa == null || ab == null)
            {
                Logger.Error("判断相等错误：输入为空");
                return false;
            }

            return ToPolyline(aa).IsSameShape(ToPolyline(ab), 1e-06);
        }

        /// <summary>
        /// The checks run in order. No ICurve link gives false; any ArcRecord gives true; no
        /// ExtendedRecord gives false. Otherwise the result is whether the first ExtendedRecord has
        /// Rho &gt; 0.
        /// </summary>
        public static bool HasPositiveExtent(this Node aa)
        {
            if (aa == null)
            {
                Logger.Error("判断多边形闭合性错误，输入为空");
                return false;
            }

            if (aa.Links.Where(ac => ac is ICurve).FirstOrDefault() == null)//检测多边形内是否含Line
                return false;

            if (aa.Links.Where(ac => ac is ArcRecord).FirstOrDefault() != null)//检测多边形内是否含Arc
                return true;//含有则无需判断线的封闭性

            if (aa.Links.Where(ac => ac is ExtendedRecord).FirstOrDefault() == null)//检测多边形内是否含Spline
                return false;

            // Only the first ExtendedRecord is read; any later ones do not affect the result.
            return (aa.Links.Where(ac => ac is ExtendedRecord).First() as ExtendedRecord).Rho > 0;//检测样条曲线的封闭性
        }

        /// <summary>
        /// A null sample or null Details returns false without logging.
        /// </summary>
        public static bool HasPositiveExtent(this Sample aa)
        {
            if (aa == null || aa.Details == null) 
                return false;

            return aa.Details.HasPositiveExtent();
        }
    }
}

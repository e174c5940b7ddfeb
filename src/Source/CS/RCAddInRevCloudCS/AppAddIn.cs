/*
 * Registers a revision-cloud command with the CAD host and replaces a picked line, a picked
 * polyline or a typed point list with a chain of small deform shapes along it. Startup registers a
 * macro and a command whose parameters are built in AddParameters. Begin and End attach and detach
 * command_ParameterChanged. That handler reads the options, previews an unfinished point list as a
 * rubber-band polyline, and otherwise runs RevCloudFromShape or RevCloudPointList inside one undo
 * unit. Those split each segment by pitch through CreateDeformShape and build each piece in
 * AddDeformShape. The rubberBandShape field is the only state shared between calls.
 */
using System;
using System.AddIn;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.ComponentModel;
using RootPro.RootProCAD;
using RootPro.RootProCAD.Command;
using RootPro.RootProCAD.Geometry;
using RootPro.RootProCAD.UI;

namespace RCAddInRevCloudCS
{
    /// <summary>
    /// AppAddIn 用のアドインです。
    /// </summary>
    [AddIn("AppAddIn", Version = "1.0", Publisher = "", Description = "")]
    public sealed class AppAddIn : ApplicationEntryPoint
    {
        /// <summary>
        /// Internal name used both to register and remove the command and for the macro to run it,
        /// so all three places must stay in step.
        /// </summary>
        private readonly string RevCloudCommandName = "RootPro.AddIn.RevCloudCommand";
        private enum ParameterID
		{
			PointListParameterID = 12
		}
        /// <summary>
        /// Values are cast straight from the cloud type list's SelectedIndex, so they must match
        /// the order of the items added in AddParameters: triangle, semicircle, B-spline mountain,
        /// B-spline wave.
        /// </summary>
        private enum DeformType
        {
            Triangle = 0,
            Arc = 1,
            BSpline = 2,
            BSplineWave = 3
        }
        /// <summary>
        /// Preview polyline for a point list still being entered; created lazily by
        /// DrawPointListRubberBand and deleted and nulled by ClearRubberBand.
        /// </summary>
        private PolylineShape rubberBandShape;

        /// <summary>
        /// Runs once from FinishInitialization, after InternalStartup has attached it to Startup.
        /// </summary>
        private void AppAddIn_Startup(object sender, EventArgs e)
        {
            //「参照が見つかりません」というメッセージボックスを表示しなくするために、下記のイベントを追加する
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveAssembly);

            // The macro only forwards to ExecuteCommand, so the menu entry and the command share
            // one parameter set and one set of handlers.
            CommandManager.AddMacroCommand("RCAddInRevCloudCS", Properties.Resources.CommandName, MacroCommand);

            Command command = CommandManager.AddCommand(RevCloudCommandName, Properties.Resources.CommandName);
            AddParameters(command);
            // ParameterChanged is hooked in Begin and unhooked in End rather than here, so
            // parameter edits are handled only while the command is running.
            command.Begin += new CommandBeginEventHandler(command_Begin);
            command.End += new EventHandler(command_End);
        }

        private void AppAddIn_Shutdown(object sender, EventArgs e)
        {
            // Undoes both registrations made in AppAddIn_Startup, using the same delegate and
            // command name.
            CommandManager.RemoveMacroCommand(MacroCommand);
            CommandManager.RemoveCommand(RevCloudCommandName);
        }

        #region VSTA でサポートされているスタートアップは InternalStartup の追加を許可するように調整されました。 
        /// <summary>
        /// InternalStartup メソッドに必要な変更を行うには、このメソッドの内容を変更しないでください。
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new EventHandler(AppAddIn_Startup);
            this.Shutdown += new EventHandler(AppAddIn_Shutdown);
        }
        #endregion

        /// <summary>
        /// Parameter IDs 0 to 3 are read back by ID in command_ParameterChanged, and group 4 is
        /// read by index, so IDs and order must not change. Group 4 holds two alternative inputs: a
        /// picked line or polyline, and a point list added into the same group.
        /// </summary>
        private void AddParameters(Command command)
        {
            command.ParameterGroups.Add(ParameterItemType.List, 0, Properties.Resources.CloudTypeParameterName);
            ListParameterItem cloudTypeItem = (ListParameterItem)command.GetParameterItemByID(0);
            cloudTypeItem.Description = Properties.Resources.CloudTypeParameterDescription;
            cloudTypeItem.Items = new string[]
            {
                Properties.Resources.CloudTypeTriangle,
                Properties.Resources.CloudTypeSemicircle,
                Properties.Resources.CloudTypeBSplineMountain,
                Properties.Resources.CloudTypeBSplineWave
            };
            // Index 2 selects the B-spline mountain item, which casts to DeformType.BSpline.
            cloudTypeItem.SelectedIndex = 2;

            command.ParameterGroups.Add(ParameterItemType.Double, 1, Properties.Resources.PitchParameterName);
            DoubleParameterItem pitchItem = (DoubleParameterItem)command.GetParameterItemByID(1);
            pitchItem.Description = Properties.Resources.PitchParameterDescription;
            // Default distance between cloud bumps in drawing units. CreateDeformShape divides by
            // it, so it is expected to be positive.
            pitchItem.Value = 10;
            pitchItem.ValueSaveMode = ParameterValueSaveMode.Document;

            command.ParameterGroups.Add(ParameterItemType.List, 2, Properties.Resources.DirectionParameterName);
            ListParameterItem directionItem = (ListParameterItem)command.GetParameterItemByID(2);
            directionItem.Description = Properties.Resources.DirectionParameterDescription;
            directionItem.Items = new string[]
            {
                Properties.Resources.DirectionTypeRight,
                Properties.Resources.DirectionTypeLeft
            };
            directionItem.SelectedIndex = 0;

            command.ParameterGroups.Add(ParameterItemType.List, 3, Properties.Resources.GroupingParameterName);
            ListParameterItem groupingItem = (ListParameterItem)command.GetParameterItemByID(3);
            groupingItem.Description = Properties.Resources.GroupingParameterDescription;
            groupingItem.Items = new string[]
            {
                Properties.Resources.GroupingTypeYes,
                Properties.Resources.GroupingTypeNo
            };
            groupingItem.SelectedIndex = 0;

            CommandParameterGroup shapeGroup = command.ParameterGroups.Add(ParameterItemType.Shape, 4, Properties.Resources.ShapeParameterName);
            ShapeParameterItem shapeItem = (ShapeParameterItem)command.GetParameterItemByID(4);
            shapeItem.ShapeTypeFilter = ShapeTypeFilters.Line|ShapeTypeFilters.Polyline;
            shapeItem.Description = Properties.Resources.ShapeParameterDescription;
            // The point list is added to the shape group rather than as a group of its own, so the
            // user picks one input or the other and CurrentIndex tells which.
            PointListParameterItem pointArrayItem = (PointListParameterItem)shapeGroup.Items.Add(ParameterItemType.PointList, (int)ParameterID.PointListParameterID, Properties.Resources.PointArrayParameterName);
            pointArrayItem.Description = Properties.Resources.PointArrayParameterDescription;
        }
        private void MacroCommand()
        {
            CommandManager.ExecuteCommand(RevCloudCommandName);
        }
        private void command_Begin(object sender, CommandBeginEventArgs e)
        {
            Command command = (Command)sender;
            command.ParameterChanged += new CommandParameterChangedEventHandler(command_ParameterChanged);
        }
        private void command_End(object sender, EventArgs e)
        {
            Command command = (Command)sender;
            command.ParameterChanged -= new CommandParameterChangedEventHandler(command_ParameterChanged);
            ClearRubberBand();
        }
        /// <summary>
        /// Runs on every parameter edit and returns quietly until every option and the active input
        /// are filled. An incomplete point list only updates the preview. A picked shape or a
        /// completed list produces the cloud.
        /// </summary>
        private void command_ParameterChanged(object sender, CommandParameterChangedEventArgs e)
        {
            Document document = ActiveDocument;
            Command command = (Command)sender;
            ListParameterItem cloudTypeItem = (ListParameterItem)command.GetParameterItemByID(0);
            if (cloudTypeItem.IsEmpty)
                return;
            DeformType deformType = (DeformType)cloudTypeItem.SelectedIndex;

            DoubleParameterItem pitchItem = (DoubleParameterItem)command.GetParameterItemByID(1);
            if (pitchItem.IsEmpty)
                return;
            double pitch = pitchItem.Value;

            ListParameterItem directionItem = (ListParameterItem)command.GetParameterItemByID(2);
            if (directionItem.IsEmpty)
                return;
            // Index 0 is the first direction item (right) and gives reverse false. Any other index
            // flips the bumps to the other side.
            bool reverse = (directionItem.SelectedIndex == 0) ? false : true;

            ListParameterItem groupingItem = (ListParameterItem)command.GetParameterItemByID(3);
            if (groupingItem.IsEmpty)
                return;
            // Index 0 is the "yes" grouping item, so group is true only for that choice.
            bool group = (groupingItem.SelectedIndex == 0) ? true : false;

            Shape shape = null;
            Layout layout = null;

            // Are we doing the shape or the point list?
            CommandParameterGroup currentGroup = command.ParameterGroups[4];
            // CurrentIndex of group 4 says whether the user is working with the picked shape or
            // with the point list.
            ParameterItem argumentItem = currentGroup.Items[currentGroup.CurrentIndex];
            if (argumentItem is ShapeParameterItem)
            {
                ShapeParameterItem shapeItem = (ShapeParameterItem)argumentItem;
                if (shapeItem.IsEmpty)
                    return;

                shape = shapeItem.Shape.Shape;
                if (document.CurrentDrawing is Paper)
                    layout = shapeItem.Shape.Layout;
            }
            else
            {
                // using the point list
                PointListParameterItem pointItem = (PointListParameterItem)argumentItem;
                if (pointItem.IsEmpty)
                    return;
                int pointCount = pointItem.Points.Length;
                // At least two points are needed to form one segment. A single point does nothing
                // and leaves the preview as it is.
                if (pointCount < 2)
                    return;

                if (!pointItem.Complete)
                {
                    // While points are still being entered, only the preview polyline is drawn,
                    // and nothing goes into the undo unit.
                    DrawPointListRubberBand(pointItem.Points);
                    return;
                }
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // The preview must go before the cloud is built, so it never ends up beside the
            // result.
            ClearRubberBand();

            // Wraps the removal of the picked shape and every added shape in one undo unit, so a
            // single undo reverts the whole cloud.
            document.UndoManager.BeginUndoUnit();

            bool conclude = false;
            if (argumentItem is ShapeParameterItem)
            {
                conclude = RevCloudFromShape(shape, layout, deformType, pitch, reverse, group);
            }
            else
            {
                PointListParameterItem pointItem = (PointListParameterItem)argumentItem;
                System.Collections.ArrayList pointList = new System.Collections.ArrayList();
                // Copies the points into an ArrayList because RevCloudPointList takes the same
                // list type that RevCloudFromShape builds.
                pointList.AddRange(pointItem.Points);
                conclude = RevCloudPointList(pointList, deformType, pitch, reverse, group);
            }
            if (conclude)
            {
                // The handler is detached around SetEmpty so that any ParameterChanged raised by
                // clearing the input is not handled here again. It is then reattached so the next
                // input can be processed.
                command.ParameterChanged -= new CommandParameterChangedEventHandler(command_ParameterChanged);
                argumentItem.SetEmpty();
                command.ParameterChanged += new CommandParameterChangedEventHandler(command_ParameterChanged);
            }
            document.UndoManager.EndUndoUnit();
        }

        /// <summary>
        /// Returns false, and changes nothing, when the shape gives fewer than two points or is
        /// neither a line nor a polyline. Otherwise it deletes the picked shape and returns the
        /// result of RevCloudPointList.
        /// </summary>
        private bool RevCloudFromShape(Shape shape, Layout layout, DeformType deformType, double pitch, bool reverse, bool group)
        {
            Shape shapeInWorld = shape;
            if (layout != null)
            {
                // Without a drawing view the shape's own coordinates are used unchanged.
                DrawingView drawingView = this.ActiveTabView as DrawingView;
                if (drawingView != null)
                    // Transform shape from paper space to model space.
                    shapeInWorld = drawingView.TransformShapeLocalToWorld(layout, shape);
            }

            System.Collections.ArrayList pointList = new System.Collections.ArrayList();
            if (shape is LineShape)
            {
                // The type test is on the original shape, but the points come from the transformed
                // copy, so they are in model space whenever a layout was given.
                LineShape lineShape = (LineShape)shapeInWorld;
                pointList.Add(lineShape.StartPoint);
                pointList.Add(lineShape.EndPoint);
            }
            else if (shape is PolylineShape)
            {
                PolylineShape polylineShape = (PolylineShape)shapeInWorld;
                pointList.AddRange(polylineShape.Points);
            }

            bool conclude = false;
            if (pointList.Count >= 2)
            {
                // The original is removed only once enough points exist, so a rejected shape stays
                // in the drawing.
                shape.Drawing.Shapes.Remove(shape);
                conclude = RevCloudPointList(pointList, deformType, pitch, reverse, group);
            }
            return conclude;
        }

        /// <summary>
        /// Treats the points as an open chain: n points give n-1 segments, and each segment is
        /// filled with its own deform shapes. The deform shapes are added to the drawing as they
        /// are built, so when group is false they stay as separate shapes. The method always
        /// returns true.
        /// </summary>
        private bool RevCloudPointList(System.Collections.ArrayList points, DeformType deformType, double pitch, bool reverse, bool group)
        {
            Document document = ActiveDocument;
            System.Collections.ArrayList deformShapes = new System.Collections.ArrayList();
            int count = points.Count;
            for (int i = 0; i < count - 1; i++)
            {
                // Each endpoint is rebuilt through Geometry.CreatePoint, so the deform code works
                // on fresh points rather than on the entries taken from the input.
                Point2d point1 = Geometry.CreatePoint(((Point2d)points[i]).X, ((Point2d)points[i]).Y);
                Point2d point2 = Geometry.CreatePoint(((Point2d)points[i + 1]).X, ((Point2d)points[i + 1]).Y);
                Shape[] result = CreateDeformShape(point1, point2, deformType, pitch, reverse);
                if (result != null)
                {
                    deformShapes.AddRange(result);
                }
            }
            if (group)
            {
                // Gathers every deform shape from all segments into one draw group.
                document.CurrentDrawing.Shapes.AddDrawGroup((Shape[])deformShapes.ToArray(typeof(Shape)), false);
            }
            return true;
        }
        /// <summary>
        /// Splits the segment into floor(distance / pitch) equal pieces, or one piece when pitch is
        /// not smaller than the length, and builds one deform shape per piece. For example,
        /// (0,0)-(25,0) with pitch 10 gives 2 pieces: (0,0)-(12.5,0) and (12.5,0)-(25,0). With
        /// pitch 30 it gives one piece covering the whole segment.
        /// </summary>
        private Shape[] CreateDeformShape(Point2d point1, Point2d point2, DeformType deformType, double pitch, bool reverse)
        {
            double distance = GetDistance(point1, point2);
            int pitchCount = 0;
            if (pitch >= distance)
            {
                pitchCount = 1;
                pitch = distance;
            }
            else
            {
                // Rounding down means each piece is at least pitch long. With length 25 and pitch
                // 10 the count is 2, and the 5 units left over are spread out, making each piece
                // 12.5.
                pitchCount = (int)Math.Floor(distance / pitch);
                double dif = distance - pitch * pitchCount;
                pitch += dif / pitchCount;
            }
            // Calculate the X, Y offset for each deform.
            double offsetX = (point2.X - point1.X) / pitchCount;
            double offsetY = (point2.Y - point1.Y) / pitchCount;

            // Create deformed shapes along with the selected shape.
            System.Collections.ArrayList shapes = new System.Collections.ArrayList();
            for (int i = 0; i < pitchCount; i++)
            {
                // Each piece's ends are computed from point1 by multiplying the offset, not by
                // adding it step by step, so the last end lands exactly on point2 apart from
                // floating-point rounding.
                double startX = point1.X + i * offsetX;
                double startY = point1.Y + i * offsetY;
                double endX = point1.X + (i + 1) * offsetX;
                double endY = point1.Y + (i + 1) * offsetY;

                // Get start point and end point.
                Point2d start = Geometry.CreatePoint(startX, startY);
                Point2d end = Geometry.CreatePoint(endX, endY);

                Shape shape = AddDeformShape(start, end, deformType, reverse);
                if (shape != null)
                {
                    shapes.Add(shape);
                }
            }
            return (Shape[])shapes.ToArray(typeof(Shape));
        }
        /// <summary>
        /// Builds one bump on the chord from point1 to point2 and adds it to the current drawing.
        /// angle is the chord direction in degrees, and span is ±90 degrees, so angle + span points
        /// perpendicular to the chord. reverse picks which side. center and the quarter points are
        /// fixed positions along the chord, which each case moves as needed.
        /// </summary>
        private Shape AddDeformShape(Point2d point1, Point2d point2, DeformType type, bool reverse)
        {
            double startX = point1.X;
            double startY = point1.Y;
            double endX = point2.X;
            double endY = point2.Y;
            // Calculate the distance from start point to end point.
            double distance = GetDistance(point1, point2);
            // Calculate the angle from start point to end point.
            double angle = GetAngle(point1, point2);
            // reverse false gives -90, which for a chord pointing along +X moves the bump toward
            // -Y. reverse true gives +90, toward +Y.
            double span = reverse ? 90.0 : -90.0;
            Drawing drawing = ActiveDocument.CurrentDrawing;
            // Create shape
            Point2d center = Geometry.CreatePoint(startX + (endX - startX) / 2, startY + (endY - startY) / 2);
            Point2d control1 = Geometry.CreatePoint(startX + (endX - startX) / 4, startY + (endY - startY) / 4);
            Point2d control2 = Geometry.CreatePoint(startX + (endX - startX) * 3 / 4, startY + (endY - startY) * 3 / 4);

            System.Collections.ArrayList controlPoints = new System.Collections.ArrayList();

            Shape shape = null;
            switch (type)
            {
                case DeformType.Triangle:
                    // Calculate the center point.
                    center.X = center.X + (distance / 2) * Math.Cos((angle + span) * Math.PI / 180);
                    center.Y = center.Y + (distance / 2) * Math.Sin((angle + span) * Math.PI / 180);
                    // Create the triangle
                    Point2d[] trianglePoints = new Point2d[]{ 
                        point1,
                        center,
                        point2
                    };
                    shape = drawing.Shapes.AddPolyline(trianglePoints);
                    break;
                case DeformType.Arc:
                    // Create an arc shape
                    double startAngle = angle;
                    // Half circle with radius half the chord, centred on the midpoint, so it
                    // passes through both chord ends. Swapping start and end angles is how reverse
                    // selects the other half.
                    double endAngle = startAngle + 180;
                    Point2d arcCenter = center;
                    if (reverse)
                    {
                        shape = drawing.Shapes.AddArc(arcCenter, distance / 2, startAngle, endAngle);
                    }
                    else
                    {
                        shape = drawing.Shapes.AddArc(arcCenter, distance / 2, endAngle, startAngle);
                    }
                    break;
                case DeformType.BSplineWave:
                    // Calculate the control points.
                    control1.X = control1.X + (distance / 4) * Math.Cos((angle + span) * Math.PI / 180);
                    control1.Y = control1.Y + (distance / 4) * Math.Sin((angle + span) * Math.PI / 180);
                    control2.X = control2.X + (distance / 4) * Math.Cos((angle - span) * Math.PI / 180);
                    control2.Y = control2.Y + (distance / 4) * Math.Sin((angle - span) * Math.PI / 180);

                    controlPoints.Add(point1);
                    controlPoints.Add(control1);
                    controlPoints.Add(center);
                    controlPoints.Add(control2);
                    controlPoints.Add(point2);
                    // Create the bspline wave
                    shape = drawing.Shapes.AddBSplineCurve((Point2d[])controlPoints.ToArray(typeof(Point2d)), false);
                    break;
                case DeformType.BSpline:
                    // Calculate the control points.
                    angle = (angle + span) * Math.PI / 180;
                    double x1 = startX + (distance / 2) * Math.Cos(angle);
                    double y1 = startY + (distance / 2) * Math.Sin(angle);
                    double x2 = endX + (distance / 2) * Math.Cos(angle);
                    double y2 = endY + (distance / 2) * Math.Sin(angle);
                    Point2d newStart = Geometry.CreatePoint(x1, y1);
                    Point2d newEnd = Geometry.CreatePoint(x2, y2);

                    controlPoints.Add(point1);
                    controlPoints.Add(newStart);
                    controlPoints.Add(newEnd);
                    controlPoints.Add(point2);
                    // Create the bspline
                    shape = drawing.Shapes.AddBSplineCurve((Point2d[])controlPoints.ToArray(typeof(Point2d)), false);
                    break;
            }
            // Null only for a type outside DeformType, which CreateDeformShape then skips.
            return shape;
        }
        private double GetDistance(Point2d point1, Point2d point2)
        {
            return Math.Sqrt(Math.Pow(point1.X - point2.X, 2) + Math.Pow(point1.Y - point2.Y, 2));
        }
        private double GetAngle(Point2d point1, Point2d point2)
        {
            double difX = point2.X - point1.X;
            double difY = point2.Y - point1.Y;
            // Calculate the angle from start point to end point.
            return Math.Atan2(difY, difX) * 180 / Math.PI;
        }
        /// <summary>
        /// First call creates the preview polyline in the current drawing. Later calls only replace
        /// its points, so one preview follows the growing list.
        /// </summary>
        private void DrawPointListRubberBand(Point2d[] points)
        {
            PolylineShape shape = rubberBandShape;
            if (shape == null)
            {
                shape = ActiveDocument.CurrentDrawing.Shapes.AddPolyline(points);
                rubberBandShape = shape;
                return;
            }
            shape.Points = points;
        }
        /// <summary>
        /// Deleting the shape and nulling the field lets the next DrawPointListRubberBand start a
        /// fresh preview.
        /// </summary>
        private void ClearRubberBand()
        {
            if (rubberBandShape != null)
            {
                rubberBandShape.Delete();
                rubberBandShape = null;
            }
        }

        /// <summary>
        /// Handles assembly loads the runtime could not resolve. It first returns an already loaded
        /// assembly matching the request. Then, for a satellite ".resources" assembly of the
        /// current UI culture, it looks in a culture-named folder beside the add-in. For example, a
        /// request for "RCAddInRevCloudCS.resources" in culture "en-US" is looked up as
        /// en-US\RCAddInRevCloudCS.resources.dll. A load failure is swallowed and null is returned.
        /// </summary>
        private Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            AssemblyName assAssemblyName = new AssemblyName(args.Name);
            foreach (Assembly assRunningAssembly in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                if (AssemblyName.ReferenceMatchesDefinition(assAssemblyName, assRunningAssembly.GetName()))
                {
                    return assRunningAssembly;
                }
            }

            //「XXX.resources.dll」というリソースを探す
            if (assAssemblyName.Name.EndsWith(".resources") &&
                assAssemblyName.CultureName.Equals(System.Threading.Thread.CurrentThread.CurrentUICulture.Name, StringComparison.OrdinalIgnoreCase))
            {
                //アドインのパス
                string assAddinPath = System.IO.Path.GetDirectoryName(this.AddInFullPath);
                //現在のスレッドのカルチャ名
                assAddinPath = System.IO.Path.Combine(assAddinPath, assAssemblyName.CultureName);
                assAddinPath = System.IO.Path.Combine(assAddinPath, assAssemblyName.Name + ".dll");

                //切り離したファイルが存在する時は、それを使用する
                if (System.IO.File.Exists(assAddinPath))
                {
                    try
                    {
                        //アセンブリを読み込む
                        return Assembly.LoadFrom(assAddinPath);
                    }
                    catch
                    {
                        //読み込みエラー
                    }
                }
            }
            // Returning null hands the failure back to the runtime instead of throwing here.
            return null;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;
		
		/// <summary>
		/// Empty hook called at the start of FinishInitialization.
		/// </summary>
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		private void OnStartup()
		{
		}
		
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void FinishInitialization()
		{
			// Order matters: InternalStartup must attach AppAddIn_Startup before Startup is raised
			// just below, or the command would never be registered.
			base.FinishInitialization();

			// 他のアドインが読み込まれていることを確認するには、
			// VSTA がこのプロジェクトを初期化する最後とすることをお勧めします。
			this.OnStartup();

			// Startup イベント処理機能に依存する前にこの作業が行われます。
			this.InternalStartup();

            // Send the event after telling the add-in to configure.
			if (this.Startup != null)
				this.Startup(this, EventArgs.Empty);
		}
		
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void OnShutdown()
		{
			// Shutdown is raised before base.OnShutdown, so the commands are removed while the
			// host is still active.
			if (this.Shutdown != null)
				this.Shutdown(this, EventArgs.Empty);

			base.OnShutdown();
		}
		
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override string PrimaryCookie
		{
			get
			{
				return "AppAddIn";
			}
		}
    }
}

// A plain stand-in for RootPro CAD, the host program of the add-in, which can't be had here.
// It holds the members that the add-in calls and the few that a host uses to do the CAD's part.
using System;
using System.Collections.ObjectModel;
using RootPro.RootProCAD.Command;
using RootPro.RootProCAD.Geometry;
using RootPro.RootProCAD.UI;

namespace RootPro.RootProCAD
{
    public abstract class ApplicationEntryPoint
    {
        public Document ActiveDocument { get; private set; }
        public View ActiveTabView { get; private set; }
        public CommandManager CommandManager { get; private set; }
        public GeometryFactory Geometry { get; private set; }
        public string AddInFullPath { get; private set; }

        // The host gives the add-in its context and starts it.
        public void Start(Document document, View view, CommandManager commandManager, string addInFullPath)
        {
            ActiveDocument = document;
            ActiveTabView = view;
            CommandManager = commandManager;
            Geometry = new GeometryFactory();
            AddInFullPath = addInFullPath;
            FinishInitialization();
        }

        public void Stop()
        {
            OnShutdown();
        }

        protected virtual void FinishInitialization()
        {
        }

        protected virtual void OnShutdown()
        {
        }

        protected abstract string PrimaryCookie { get; }
    }

    public class Document
    {
        public Document(Drawing drawing)
        {
            CurrentDrawing = drawing;
        }

        public Drawing CurrentDrawing { get; private set; }
        public UndoManager UndoManager { get; } = new UndoManager();
    }

    // The stand-in keeps no undo history.
    public class UndoManager
    {
        public void BeginUndoUnit()
        {
        }

        public void EndUndoUnit()
        {
        }
    }

    public class Drawing
    {
        public Drawing()
        {
            Shapes = new ShapeCollection(this);
        }

        public ShapeCollection Shapes { get; private set; }
    }

    public class Paper : Drawing
    {
    }

    // A layout shows a model drawing on a paper, scaled and moved to an origin.
    public class Layout
    {
        public Layout(Point2d origin, double scale)
        {
            Origin = origin;
            Scale = scale;
        }

        public Point2d Origin { get; private set; }
        public double Scale { get; private set; }
    }

    public class ShapeCollection : Collection<Shape>
    {
        private readonly Drawing drawing;

        public ShapeCollection(Drawing drawing)
        {
            this.drawing = drawing;
        }

        public LineShape AddLine(Point2d startPoint, Point2d endPoint)
        {
            return Added(new LineShape(startPoint, endPoint));
        }

        public PolylineShape AddPolyline(Point2d[] points)
        {
            return Added(new PolylineShape(points));
        }

        // Angles in degrees, counter-clockwise from startAngle to endAngle.
        public ArcShape AddArc(Point2d center, double radius, double startAngle, double endAngle)
        {
            return Added(new ArcShape(center, radius, startAngle, endAngle));
        }

        // What the flag means to RootPro CAD isn't known here: the stand-in keeps the control points only.
        public BSplineCurveShape AddBSplineCurve(Point2d[] controlPoints, bool flag)
        {
            return Added(new BSplineCurveShape(controlPoints));
        }

        // The shapes leave the drawing and stand in the group; the stand-in ignores the flag.
        public DrawGroupShape AddDrawGroup(Shape[] shapes, bool flag)
        {
            foreach (Shape shape in shapes)
            {
                Remove(shape);
            }
            return Added(new DrawGroupShape(shapes));
        }

        private T Added<T>(T shape) where T : Shape
        {
            Add(shape);
            return shape;
        }

        protected override void InsertItem(int index, Shape item)
        {
            item.Drawing = drawing;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Drawing = null;
            base.RemoveItem(index);
        }
    }

    public abstract class Shape
    {
        public Drawing Drawing { get; internal set; }

        public void Delete()
        {
            Drawing.Shapes.Remove(this);
        }
    }

    public class LineShape : Shape
    {
        public LineShape(Point2d startPoint, Point2d endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Point2d StartPoint { get; private set; }
        public Point2d EndPoint { get; private set; }
    }

    public class PolylineShape : Shape
    {
        public PolylineShape(Point2d[] points)
        {
            Points = points;
        }

        public Point2d[] Points { get; set; }
    }

    public class ArcShape : Shape
    {
        public ArcShape(Point2d center, double radius, double startAngle, double endAngle)
        {
            Center = center;
            Radius = radius;
            StartAngle = startAngle;
            EndAngle = endAngle;
        }

        public Point2d Center { get; private set; }
        public double Radius { get; private set; }
        public double StartAngle { get; private set; }
        public double EndAngle { get; private set; }
    }

    public class BSplineCurveShape : Shape
    {
        public BSplineCurveShape(Point2d[] controlPoints)
        {
            ControlPoints = controlPoints;
        }

        public Point2d[] ControlPoints { get; private set; }
    }

    public class DrawGroupShape : Shape
    {
        public DrawGroupShape(Shape[] shapes)
        {
            Shapes = shapes;
        }

        public Shape[] Shapes { get; private set; }
    }
}

namespace RootPro.RootProCAD.Geometry
{
    public class Point2d
    {
        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public class GeometryFactory
    {
        public Point2d CreatePoint(double x, double y)
        {
            return new Point2d(x, y);
        }
    }
}

namespace RootPro.RootProCAD.UI
{
    public abstract class View
    {
    }

    public class DrawingView : View
    {
        // Maps a line or polyline of the drawing that the layout shows into the paper's coordinates.
        public Shape TransformShapeLocalToWorld(Layout layout, Shape shape)
        {
            Converter<Point2d, Point2d> toWorld = point => new Point2d(layout.Origin.X + point.X * layout.Scale, layout.Origin.Y + point.Y * layout.Scale);
            LineShape lineShape = shape as LineShape;
            if (lineShape != null)
            {
                return new LineShape(toWorld(lineShape.StartPoint), toWorld(lineShape.EndPoint));
            }
            return new PolylineShape(Array.ConvertAll(((PolylineShape)shape).Points, toWorld));
        }
    }
}

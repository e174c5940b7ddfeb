// The example host: it does RootPro CAD's part with the stand-in in stubs/RootProCAD. It loads the
// add-in, runs its revision cloud command on the given input and prints the drawing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RCAddInRevCloudCS;
using RootPro.RootProCAD;
using RootPro.RootProCAD.Command;
using RootPro.RootProCAD.Geometry;
using RootPro.RootProCAD.UI;

namespace RevCloudHost
{
    internal static class Program
    {
        /// <summary>
        /// Expects the mode, then type index, pitch, side index and grouping index, then coordinate
        /// pairs from args[5] on. It loads the add-in, fills the command's parameter items the way
        /// a user would, ends the command and prints every shape left on the current drawing. It
        /// returns 1 on too few arguments and 0 otherwise; bad numbers throw from Parse or
        /// int.Parse.
        /// </summary>
        private static int Main(string[] args)
        {
            // Nine arguments is the smallest count that holds the mode, the four parameter values
            // and the four coordinates of two points.
            if (args.Length < 9)
            {
                Console.WriteLine("usage: RevCloudHost.exe line|polyline|points|paper TYPE PITCH SIDE GROUP X1 Y1 X2 Y2 [X Y ...]");
                return 1;
            }
            string mode = args[0];
            List<Point2d> points = new List<Point2d>();
            // The "i + 1 < args.Length" test drops an unpaired last coordinate. For example, with
            // 10 arguments, i takes the values 5 and 7, giving two points, and args[9] is ignored.
            for (int i = 5; i + 1 < args.Length; i += 2)
            {
                points.Add(new Point2d(Parse(args[i]), Parse(args[i + 1])));
            }

            // In paper mode the current drawing is a Paper, so the shapes printed at the end are
            // the paper's.
            Document document = new Document(mode == "paper" ? new Paper() : new Drawing());
            CommandManager commandManager = new CommandManager();
            AppAddIn addIn = new AppAddIn();
            addIn.Start(document, new DrawingView(), commandManager, typeof(AppAddIn).Assembly.Location);
            MacroCommand macroCommand = commandManager.GetMacroCommand("RCAddInRevCloudCS");
            Console.WriteLine(macroCommand.DisplayName);
            macroCommand.Handler();

            // The handler is expected to have begun the command; if it has not, this is null and
            // the next line throws.
            Command command = commandManager.ActiveCommand;
            ((ListParameterItem)command.GetParameterItemByID(0)).SelectedIndex = int.Parse(args[1]);
            DoubleParameterItem pitchItem = (DoubleParameterItem)command.GetParameterItemByID(1);
            // "-" leaves the pitch empty instead of giving it a value.
            if (args[2] == "-")
                pitchItem.SetEmpty();
            else
                pitchItem.Value = Parse(args[2]);
            ((ListParameterItem)command.GetParameterItemByID(2)).SelectedIndex = int.Parse(args[3]);
            ((ListParameterItem)command.GetParameterItemByID(3)).SelectedIndex = int.Parse(args[4]);

            ShapeParameterItem shapeItem = (ShapeParameterItem)command.GetParameterItemByID(4);
            ShapeCollection shapes = document.CurrentDrawing.Shapes;
            if (mode == "line")
            {
                // Only the first two points are used. The layout is null because the line lies on
                // the current drawing itself.
                shapeItem.Shape = new PickedShape(shapes.AddLine(points[0], points[1]), null);
            }
            else if (mode == "polyline")
            {
                shapeItem.Shape = new PickedShape(shapes.AddPolyline(points.ToArray()), null);
            }
            else if (mode == "paper")
            {
                Drawing model = new Drawing();
                shapeItem.Shape = new PickedShape(model.Shapes.AddPolyline(points.ToArray()), new Layout(new Point2d(100, 100), 0.5));
            }
            else
            {
                // Switches the shape group to its second item, the point list with ID 12.
                command.ParameterGroups[4].CurrentIndex = 1;
                PointListParameterItem pointItem = (PointListParameterItem)command.GetParameterItemByID(12);
                // Gives growing prefixes of the points, as a user clicking one point at a time
                // would, with a change raised after each. Only then is the list marked complete.
                for (int i = 1; i <= points.Count; i++)
                {
                    pointItem.Points = points.Take(i).ToArray();
                }
                pointItem.Complete = true;
            }
            // Ending the command before printing matters: as the tests show, ending it removes a
            // rubber band still on the drawing.
            commandManager.EndCommand();

            // Only the current drawing is printed, so in paper mode the model drawing's shapes are
            // not shown.
            foreach (Shape shape in shapes)
            {
                Print(shape, "");
            }
            addIn.Stop();
            return 0;
        }

        private static double Parse(string text)
        {
            // Invariant culture makes "2.5" parse the same way under any locale.
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        private static string Format(params Point2d[] points)
        {
            // Each point prints as "(x, y)" to three decimals, with spaces between the points.
            return string.Join(" ", points.Select(point => string.Format(CultureInfo.InvariantCulture, "({0:0.000}, {1:0.000})", point.X, point.Y)));
        }

        private static void Print(Shape shape, string indent)
        {
            // Groups recurse with two more spaces of indent. A shape of a type not listed here
            // prints nothing.
            if (shape is LineShape line)
            {
                Console.WriteLine(indent + "line " + Format(line.StartPoint, line.EndPoint));
            }
            else if (shape is PolylineShape polyline)
            {
                Console.WriteLine(indent + "polyline " + Format(polyline.Points));
            }
            else if (shape is ArcShape arc)
            {
                Console.WriteLine(indent + string.Format(CultureInfo.InvariantCulture, "arc center {0} radius {1:0.000} from {2:0.000} to {3:0.000} degrees", Format(arc.Center), arc.Radius, arc.StartAngle, arc.EndAngle));
            }
            else if (shape is BSplineCurveShape curve)
            {
                Console.WriteLine(indent + "bspline " + Format(curve.ControlPoints));
            }
            else if (shape is DrawGroupShape group)
            {
                Console.WriteLine(indent + "group");
                foreach (Shape member in group.Shapes)
                {
                    Print(member, indent + "  ");
                }
            }
        }
    }
}

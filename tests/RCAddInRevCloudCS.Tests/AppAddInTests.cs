using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using RCAddInRevCloudCS;
using RootPro.RootProCAD;
using RootPro.RootProCAD.Command;
using RootPro.RootProCAD.Geometry;
using RootPro.RootProCAD.UI;
using Xunit;

namespace RCAddInRevCloudCS.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a fresh command manager and
    /// add-in and no state carries over.
    /// </summary>
    public class AppAddInTests
    {
        private readonly CommandManager commandManager = new CommandManager();
        private readonly AppAddIn addIn = new AppAddIn();
        /// <summary>
        /// Null until Start runs. Item and Pick read items through it, so they throw if called
        /// before Start.
        /// </summary>
        private Command command;

        // Starts the add-in as the example host does, from its own folder AddIn/, and runs its macro.
        private ShapeCollection Start(Drawing drawing)
        {
            string addInPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AddIn", "RCAddInRevCloudCS.dll");
            addIn.Start(new Document(drawing), new DrawingView(), commandManager, addInPath);
            commandManager.GetMacroCommand("RCAddInRevCloudCS").Handler();
            // The tests take it that the macro handler has begun the command; with no command
            // begun this stays null.
            command = commandManager.ActiveCommand;
            return drawing.Shapes;
        }

        /// <summary>
        /// Sets type, pitch, side and grouping in that order, and each assignment raises
        /// ParameterChanged before the next one. For type and the two lists, the value is an index
        /// into the item's Items, for example side 0 is "Right".
        /// </summary>
        private void Set(int type, double pitch, int side, int group)
        {
            Item<ListParameterItem>(0).SelectedIndex = type;
            Item<DoubleParameterItem>(1).Value = pitch;
            Item<ListParameterItem>(2).SelectedIndex = side;
            Item<ListParameterItem>(3).SelectedIndex = group;
        }

        private T Item<T>(int id) where T : ParameterItem
        {
            return (T)command.GetParameterItemByID(id);
        }

        private void Pick(Shape shape, Layout layout)
        {
            Item<ShapeParameterItem>(4).Shape = new PickedShape(shape, layout);
        }

        private static Point2d P(double x, double y)
        {
            return new Point2d(x, y);
        }

        /// <summary>
        /// Adding 0.0 turns a negative zero from rounding into positive zero, so a value such as
        /// -0.0001 prints as "0" and not "-0".
        /// </summary>
        private static string N(double value)
        {
            return (Math.Round(value, 3) + 0.0).ToString(CultureInfo.InvariantCulture);
        }

        private static string Text(params Point2d[] points)
        {
            return string.Join(" ", points.Select(point => N(point.X) + "," + N(point.Y)));
        }

        /// <summary>
        /// Arcs and B-splines get their own formats. Any other shape is cast to PolylineShape, so
        /// passing a LineShape here throws.
        /// </summary>
        private static string Text(Shape shape)
        {
            if (shape is ArcShape arc)
                return "arc " + Text(arc.Center) + " " + N(arc.Radius) + " " + N(arc.StartAngle) + " " + N(arc.EndAngle);
            if (shape is BSplineCurveShape curve)
                return "bspline " + Text(curve.ControlPoints);
            return "polyline " + Text(((PolylineShape)shape).Points);
        }

        [Fact]
        public void LoadRegistersTheMacroAndTheCommandWithItsParametersAndUnloadRemovesThem()
        {
            Start(new Drawing());
            Assert.Equal("Revision Cloud", commandManager.GetMacroCommand("RCAddInRevCloudCS").DisplayName);
            Assert.Equal("Revision Cloud", command.DisplayName);
            Assert.Equal(new[] { "Cloud type", "Pitch", "Side", "Grouping", "Shape" }, command.ParameterGroups.Select(group => group.Name));
            Assert.Equal(new[] { "Triangle", "Semicircle", "B-spline mountain", "B-spline wave" }, Item<ListParameterItem>(0).Items);
            Assert.Equal(2, Item<ListParameterItem>(0).SelectedIndex);
            Assert.Equal(10, Item<DoubleParameterItem>(1).Value);
            Assert.Equal(ParameterValueSaveMode.Document, Item<DoubleParameterItem>(1).ValueSaveMode);
            Assert.Equal(new[] { "Right", "Left" }, Item<ListParameterItem>(2).Items);
            Assert.Equal(new[] { "Yes", "No" }, Item<ListParameterItem>(3).Items);
            Assert.Equal(ShapeTypeFilters.Line | ShapeTypeFilters.Polyline, Item<ShapeParameterItem>(4).ShapeTypeFilter);
            Assert.Equal(new[] { "Shape", "Points" }, command.ParameterGroups[4].Items.Select(item => item.Name));
            Assert.IsType<PointListParameterItem>(command.GetParameterItemByID(12));

            addIn.Stop();
            Assert.Null(commandManager.GetMacroCommand("RCAddInRevCloudCS"));
            commandManager.ExecuteCommand("RootPro.AddIn.RevCloudCommand");
            Assert.Null(commandManager.ActiveCommand);
        }

        [Fact]
        public void TheMacroBeginsTheCommandWhichDrawsUntilItEnds()
        {
            ShapeCollection shapes = Start(new Drawing());
            LineShape first = shapes.AddLine(P(0, 0), P(10, 0));
            Pick(first, null);
            Assert.DoesNotContain(first, shapes);

            commandManager.EndCommand();
            LineShape second = shapes.AddLine(P(0, 10), P(10, 10));
            Pick(second, null);
            Assert.Contains(second, shapes);
        }

        /// <summary>
        /// Triangle, pitch 10, right side, grouped. The 20-long first segment gives two bumps whose
        /// apexes lie 5 (half the pitch) to the right of the direction of travel, which is -y when
        /// moving along +x. The 10-long upright segment gives one bump, whose right side is +x, so
        /// its apex is (25,5). The source polyline is removed and only the group remains.
        /// </summary>
        [Fact]
        public void APickedPolylineBecomesOneGroupOfBumpsAndTheShapeItemIsEmptied()
        {
            ShapeCollection shapes = Start(new Drawing());
            Set(0, 10, 0, 0);
            PolylineShape polyline = shapes.AddPolyline(new[] { P(0, 0), P(20, 0), P(20, 10) });
            Pick(polyline, null);

            DrawGroupShape group = Assert.IsType<DrawGroupShape>(Assert.Single(shapes));
            Assert.Equal(new[] { "polyline 0,0 5,-5 10,0", "polyline 10,0 15,-5 20,0", "polyline 20,0 25,5 20,10" }, group.Shapes.Select(Text));
            Assert.True(Item<ShapeParameterItem>(4).IsEmpty);
        }

        /// <summary>
        /// The layout maps a model point p to (100 + 0.5·x, 100 + 0.5·y), so (0,0)-(20,0) becomes
        /// (100,100)-(110,100). That is 10 long, so there is one bump with apex (105,95). Grouping
        /// index 1 ("No") leaves a plain polyline on the paper, and the picked shape is deleted
        /// from the model drawing.
        /// </summary>
        [Fact]
        public void AShapePickedOnPaperThroughALayoutIsCloudedInPaperCoordinates()
        {
            Paper paper = new Paper();
            Start(paper);
            Set(0, 10, 0, 1);
            Drawing model = new Drawing();
            Pick(model.Shapes.AddPolyline(new[] { P(0, 0), P(20, 0) }), new Layout(P(100, 100), 0.5));

            Assert.Empty(model.Shapes);
            Assert.Equal("polyline 100,100 105,95 110,100", Text(Assert.Single(paper.Shapes)));
        }

        /// <summary>
        /// With one point nothing is drawn. From two points on, a single rubber-band polyline shows
        /// the clicks, and the same object is updated in place. On Complete it is replaced by one
        /// bump per segment: (0,0)-(10,0) bulges to (5,-5), and (10,0)-(10,10) bulges to (15,5).
        /// The point item is then emptied.
        /// </summary>
        [Fact]
        public void ClickedPointsShowARubberBandUntilCompleteThenTheCloud()
        {
            ShapeCollection shapes = Start(new Drawing());
            Set(0, 10, 0, 1);
            command.ParameterGroups[4].CurrentIndex = 1;
            PointListParameterItem pointItem = Item<PointListParameterItem>(12);
            pointItem.Points = new[] { P(0, 0) };
            Assert.Empty(shapes);
            pointItem.Points = new[] { P(0, 0), P(10, 0) };
            Shape rubberBand = Assert.Single(shapes);
            pointItem.Points = new[] { P(0, 0), P(10, 0), P(10, 10) };
            Assert.Same(rubberBand, Assert.Single(shapes));
            Assert.Equal("polyline 0,0 10,0 10,10", Text(rubberBand));

            pointItem.Complete = true;
            Assert.Equal(new[] { "polyline 0,0 5,-5 10,0", "polyline 10,0 15,5 10,10" }, shapes.Select(Text));
            Assert.True(pointItem.IsEmpty);
        }

        [Fact]
        public void EndingTheCommandRemovesTheRubberBand()
        {
            ShapeCollection shapes = Start(new Drawing());
            command.ParameterGroups[4].CurrentIndex = 1;
            Item<PointListParameterItem>(12).Points = new[] { P(0, 0), P(10, 0) };
            Assert.Single(shapes);

            commandManager.EndCommand();
            Assert.Empty(shapes);
        }

        /// <summary>
        /// The UI culture is set before Start, so the add-in's names are looked up under "ja". The
        /// finally block restores the thread's culture so that later tests on this thread are
        /// unaffected.
        /// </summary>
        [Fact]
        public void UnderAJapaneseUICultureTheNamesComeFromTheJaSatelliteInTheAddInFolder()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja");
            try
            {
                Start(new Drawing());
                Assert.Equal("雲マーク", commandManager.GetMacroCommand("RCAddInRevCloudCS").DisplayName);
                Assert.Equal(new[] { "雲の種類", "ピッチ", "方向", "グループ化", "図形" }, command.ParameterGroups.Select(group => group.Name));
                Assert.Equal(new[] { "右", "左" }, Item<ListParameterItem>(2).Items);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        /// <summary>
        /// Each input is missing something: a pick made while the pitch is empty, setting the pitch
        /// while the type is empty, choosing a type after the shape was emptied, and completing a
        /// single point. The original line remaining as the only shape shows that none of them drew
        /// anything or consumed the pick.
        /// </summary>
        [Fact]
        public void EmptyFieldsAnEmptyPickAndASinglePointDrawNothing()
        {
            ShapeCollection shapes = Start(new Drawing());
            Set(0, 10, 0, 1);
            LineShape line = shapes.AddLine(P(0, 0), P(20, 0));
            Item<DoubleParameterItem>(1).SetEmpty();
            Pick(line, null);
            Item<ListParameterItem>(0).SetEmpty();
            Item<DoubleParameterItem>(1).Value = 10;
            Item<ShapeParameterItem>(4).SetEmpty();
            Item<ListParameterItem>(0).SelectedIndex = 0;
            command.ParameterGroups[4].CurrentIndex = 1;
            Item<PointListParameterItem>(12).Points = new[] { P(0, 0) };
            Item<PointListParameterItem>(12).Complete = true;

            Assert.Same(line, Assert.Single(shapes));
        }

        /// <summary>
        /// With pitch 10, a 25-long segment gives two equal bumps of 12.5 (apex offset 6.25), not
        /// 10-long bumps plus a remainder. An 8-long segment, shorter than the pitch, gives one
        /// bump of 8 with apex offset 4.
        /// </summary>
        [Theory]
        [InlineData(25, new[] { "polyline 0,0 6.25,-6.25 12.5,0", "polyline 12.5,0 18.75,-6.25 25,0" })]
        [InlineData(8, new[] { "polyline 0,0 4,-4 8,0" })]
        public void ThePitchDividesASegmentIntoEqualBumpsOrOneWhenItIsAtLeastTheLength(double length, string[] expected)
        {
            ShapeCollection shapes = Start(new Drawing());
            Set(0, 10, 0, 1);
            Pick(shapes.AddLine(P(0, 0), P(length, 0)), null);

            Assert.Equal(expected, shapes.Select(Text));
        }

        /// <summary>
        /// For the segment (0,0)-(10,0), side 0 (right) is -y. The arc runs counter-clockwise, so
        /// 180 to 0 passes below the segment and 0 to 180 passes above it. The mountain's control
        /// points rise straight up by half the pitch at each end. The wave first dips to the chosen
        /// side, then crosses to the other.
        /// </summary>
        [Theory]
        [InlineData(0, 0, "polyline 0,0 5,-5 10,0")]
        [InlineData(0, 1, "polyline 0,0 5,5 10,0")]
        [InlineData(1, 0, "arc 5,0 5 180 0")]
        [InlineData(1, 1, "arc 5,0 5 0 180")]
        [InlineData(2, 0, "bspline 0,0 0,-5 10,-5 10,0")]
        [InlineData(3, 0, "bspline 0,0 2.5,-2.5 5,0 7.5,2.5 10,0")]
        public void EachCloudTypeBulgesToTheChosenSide(int type, int side, string expected)
        {
            ShapeCollection shapes = Start(new Drawing());
            Set(type, 10, side, 1);
            Pick(shapes.AddLine(P(0, 0), P(10, 0)), null);

            Assert.Equal(expected, Text(Assert.Single(shapes)));
        }
    }
}

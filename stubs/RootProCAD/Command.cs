// A plain stand-in for RootPro CAD's commands, which can't be had here. Setting an item's value as
// the user would raises the command's ParameterChanged.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RootPro.RootProCAD.Geometry;

namespace RootPro.RootProCAD.Command
{
    public delegate void MacroCommandHandler();
    public delegate void CommandBeginEventHandler(object sender, CommandBeginEventArgs e);
    public delegate void CommandParameterChangedEventHandler(object sender, CommandParameterChangedEventArgs e);

    public class CommandBeginEventArgs : EventArgs
    {
    }

    public class CommandParameterChangedEventArgs : EventArgs
    {
    }

    public enum ParameterItemType
    {
        List,
        Double,
        Shape,
        PointList
    }

    [Flags]
    public enum ShapeTypeFilters
    {
        Line = 1,
        Polyline = 2
    }

    public enum ParameterValueSaveMode
    {
        Document = 1
    }

    public class MacroCommand
    {
        public MacroCommand(string name, string displayName, MacroCommandHandler handler)
        {
            Name = name;
            DisplayName = displayName;
            Handler = handler;
        }

        public string Name { get; private set; }
        public string DisplayName { get; private set; }
        public MacroCommandHandler Handler { get; private set; }
    }

    public class CommandManager
    {
        private readonly List<MacroCommand> macroCommands = new List<MacroCommand>();
        private readonly Dictionary<string, Command> commands = new Dictionary<string, Command>();

        public Command ActiveCommand { get; private set; }

        public void AddMacroCommand(string name, string displayName, MacroCommandHandler handler)
        {
            macroCommands.Add(new MacroCommand(name, displayName, handler));
        }

        public void RemoveMacroCommand(MacroCommandHandler handler)
        {
            macroCommands.RemoveAll(macroCommand => macroCommand.Handler == handler);
        }

        public MacroCommand GetMacroCommand(string name)
        {
            return macroCommands.Find(macroCommand => macroCommand.Name == name);
        }

        public Command AddCommand(string name, string displayName)
        {
            Command command = new Command(displayName);
            commands.Add(name, command);
            return command;
        }

        public void RemoveCommand(string name)
        {
            commands.Remove(name);
        }

        public void ExecuteCommand(string name)
        {
            Command command;
            commands.TryGetValue(name, out command);
            ActiveCommand = command;
            command?.OnBegin();
        }

        public void EndCommand()
        {
            Command command = ActiveCommand;
            ActiveCommand = null;
            command.OnEnd();
        }
    }

    public class Command
    {
        internal Command(string displayName)
        {
            DisplayName = displayName;
            ParameterGroups = new CommandParameterGroupCollection(this);
        }

        public string DisplayName { get; private set; }
        public CommandParameterGroupCollection ParameterGroups { get; private set; }

        public event CommandBeginEventHandler Begin;
        public event EventHandler End;
        public event CommandParameterChangedEventHandler ParameterChanged;

        public ParameterItem GetParameterItemByID(int id)
        {
            foreach (CommandParameterGroup group in ParameterGroups)
            {
                foreach (ParameterItem item in group.Items)
                {
                    if (item.id == id)
                        return item;
                }
            }
            return null;
        }

        internal void OnBegin()
        {
            Begin?.Invoke(this, new CommandBeginEventArgs());
        }

        internal void OnEnd()
        {
            End?.Invoke(this, EventArgs.Empty);
        }

        internal void OnParameterChanged()
        {
            ParameterChanged?.Invoke(this, new CommandParameterChangedEventArgs());
        }
    }

    public class CommandParameterGroupCollection : Collection<CommandParameterGroup>
    {
        private readonly Command command;

        internal CommandParameterGroupCollection(Command command)
        {
            this.command = command;
        }

        // A group starts with one item of the given type, ID and name.
        public CommandParameterGroup Add(ParameterItemType type, int id, string name)
        {
            CommandParameterGroup group = new CommandParameterGroup(command, name);
            group.Items.Add(type, id, name);
            Add(group);
            return group;
        }
    }

    public class CommandParameterGroup
    {
        private readonly Command command;
        private int currentIndex;

        internal CommandParameterGroup(Command command, string name)
        {
            this.command = command;
            Name = name;
            Items = new ParameterItemCollection(command);
        }

        public string Name { get; private set; }
        public ParameterItemCollection Items { get; private set; }

        public int CurrentIndex
        {
            get { return currentIndex; }
            set
            {
                currentIndex = value;
                command.OnParameterChanged();
            }
        }
    }

    public class ParameterItemCollection : Collection<ParameterItem>
    {
        private readonly Command command;

        internal ParameterItemCollection(Command command)
        {
            this.command = command;
        }

        public ParameterItem Add(ParameterItemType type, int id, string name)
        {
            ParameterItem item;
            switch (type)
            {
                case ParameterItemType.List:
                    item = new ListParameterItem();
                    break;
                case ParameterItemType.Double:
                    item = new DoubleParameterItem();
                    break;
                case ParameterItemType.Shape:
                    item = new ShapeParameterItem();
                    break;
                default:
                    item = new PointListParameterItem();
                    break;
            }
            item.command = command;
            item.id = id;
            item.Name = name;
            Add(item);
            return item;
        }
    }

    public abstract class ParameterItem
    {
        internal Command command;
        internal int id;

        public string Name { get; internal set; }
        public string Description { get; set; }
        public abstract bool IsEmpty { get; }

        public abstract void SetEmpty();

        protected void OnChanged()
        {
            command.OnParameterChanged();
        }
    }

    public class ListParameterItem : ParameterItem
    {
        private int selectedIndex = -1;

        public string[] Items { get; set; }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                OnChanged();
            }
        }

        public override bool IsEmpty
        {
            get { return selectedIndex < 0; }
        }

        public override void SetEmpty()
        {
            SelectedIndex = -1;
        }
    }

    public class DoubleParameterItem : ParameterItem
    {
        private double? value;

        public ParameterValueSaveMode ValueSaveMode { get; set; }

        public double Value
        {
            get { return value.GetValueOrDefault(); }
            set
            {
                this.value = value;
                OnChanged();
            }
        }

        public override bool IsEmpty
        {
            get { return !value.HasValue; }
        }

        public override void SetEmpty()
        {
            value = null;
            OnChanged();
        }
    }

    // The shape that the user picked, and the layout it was picked through on a paper (else null).
    public class PickedShape
    {
        public PickedShape(Shape shape, Layout layout)
        {
            Shape = shape;
            Layout = layout;
        }

        public Shape Shape { get; private set; }
        public Layout Layout { get; private set; }
    }

    public class ShapeParameterItem : ParameterItem
    {
        private PickedShape shape;

        public ShapeTypeFilters ShapeTypeFilter { get; set; }

        public PickedShape Shape
        {
            get { return shape; }
            set
            {
                shape = value;
                OnChanged();
            }
        }

        public override bool IsEmpty
        {
            get { return shape == null; }
        }

        public override void SetEmpty()
        {
            Shape = null;
        }
    }

    public class PointListParameterItem : ParameterItem
    {
        private Point2d[] points = new Point2d[0];
        private bool complete;

        public Point2d[] Points
        {
            get { return points; }
            set
            {
                points = value;
                OnChanged();
            }
        }

        public bool Complete
        {
            get { return complete; }
            set
            {
                complete = value;
                OnChanged();
            }
        }

        public override bool IsEmpty
        {
            get { return points.Length == 0; }
        }

        public override void SetEmpty()
        {
            points = new Point2d[0];
            complete = false;
            OnChanged();
        }
    }
}

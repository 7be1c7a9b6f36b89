// Host stand-in: the Office-style command bars (DTE.CommandBars) mapped onto WinForms strips, so what the add-in
// adds shows in the window. A CommandBar is a ToolStripItemCollection (a MenuStrip, ToolStrip, ContextMenuStrip
// or the drop-down of a popup); a control is one ToolStripItem. Indexes are 1-based, as in Office.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.CommandBars;

namespace Host
{
    [As(typeof(CommandBars))]
    public sealed class Bars
    {
        readonly HostWindow host;
        public readonly List<Bar> All = new List<Bar>();
        public Bars(HostWindow host) { this.host = host; }

        public Bar Map(Bar bar) { All.Add(bar); return bar; }
        public Bar get_Item(object index) => index is int i ? All[i - 1]
            : All.FirstOrDefault(b => string.Equals(b.Name, index as string, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("no command bar " + index);
        public int Count => All.Count;
        public IEnumerator GetEnumerator() => All.Select(Fwd.Wrap<CommandBar>).GetEnumerator();

        /// <summary>A new toolbar, shown under the others.</summary>
        public Bar Add(object name, object position, object menuBar, object temporary)
        {
            var strip = new ToolStrip { Text = name as string };
            host.AddToolbar(strip);
            return Map(new Bar(this, strip.Text ?? "Custom", strip.Items, false, strip));
        }
    }

    [As(typeof(CommandBar))]
    public sealed class Bar
    {
        readonly Bars bars;
        bool visible = true;
        public Bar(Bars bars, string name, ToolStripItemCollection items, bool isMenu, ToolStrip strip = null)
        { this.bars = bars; Name = name; Items = items; IsMenu = isMenu; Strip = strip; Controls = new Ctls(this); }
        public ToolStripItemCollection Items { get; }
        public bool IsMenu { get; }
        public ToolStrip Strip { get; }
        public string Name { get; set; }
        public Ctls Controls { get; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get => visible; set { visible = value; if (Strip != null) Strip.Visible = value; } }
        public void Delete() { Strip?.Parent?.Controls.Remove(Strip); bars?.All.Remove(this); }
    }

    [As(typeof(CommandBarControls))]
    public sealed class Ctls
    {
        readonly Bar bar;
        public Ctls(Bar bar) { this.bar = bar; }
        public List<Ctl> List => bar.Items.Cast<ToolStripItem>().Where(i => !(i is ToolStripSeparator)).Select(i => Ctl.Of(bar, i)).ToList();
        public int Count => bar.Items.Cast<ToolStripItem>().Count(i => !(i is ToolStripSeparator));
        public Bar Parent => bar;
        public IEnumerator GetEnumerator() => List.Select(c => Fwd.Wrap(c)).GetEnumerator();
        public Ctl get_Item(object index) => index is int i ? List[i - 1]
            : List.FirstOrDefault(c => c.Caption.Replace("&", "") == ((string)index).Replace("&", "")) ?? throw new ArgumentException("no control " + index);

        public Ctl Add(object type, object id, object parameter, object before, object temporary)
        {
            var t = type is MsoControlType m ? m : type is int n ? (MsoControlType)n : MsoControlType.msoControlButton;
            Ctl c;
            if (t == MsoControlType.msoControlPopup)
                c = new Popup(bar, bar.IsMenu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripDropDownButton());
            else if (t == MsoControlType.msoControlComboBox || t == MsoControlType.msoControlDropdown || t == MsoControlType.msoControlEdit)
                c = new Combo(bar, new ToolStripComboBox());
            else
                c = new Ctl(bar, bar.IsMenu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton());
            var list = List;
            int at = before is int b && b >= 1 && b <= list.Count ? bar.Items.IndexOf(list[b - 1].First) : bar.Items.Count;
            bar.Items.Insert(at, c.Item);
            return c;
        }

        /// <summary>A button that runs <paramref name="cmd"/> (Command.AddControl).</summary>
        public Ctl AddCommand(Cmd cmd, int position)
        {
            var c = Add(MsoControlType.msoControlButton, null, null, position, true);
            c.Command = cmd; c.Caption = cmd.ButtonText; c.TooltipText = cmd.Tooltip;
            return c;
        }
    }

    [As(typeof(CommandBarButton))]
    public class Ctl
    {
        ToolStripSeparator group;
        public Ctl(Bar bar, ToolStripItem item)
        {
            Parent = bar; Item = item; item.Tag = this;
            // A click runs the command; a command that fails shows its error, and the host goes on.
            if (GetType() == typeof(Ctl)) item.Click += (s, e) => { try { Execute(); } catch (Exception x) { HostWindow.ShowError(x); } };
        }
        public static Ctl Of(Bar bar, ToolStripItem i) => i.Tag as Ctl
            ?? (i is ToolStripComboBox ? new Combo(bar, i) : i is ToolStripDropDownItem d && d.HasDropDownItems ? new Popup(bar, i) : new Ctl(bar, i));

        public ToolStripItem Item { get; }
        internal ToolStripItem First => (ToolStripItem)group ?? Item;
        public Bar Parent { get; }
        public Cmd Command;
        public string Caption { get => Item.Text; set => Item.Text = value; }
        public string TooltipText { get => Item.ToolTipText; set => Item.ToolTipText = value; }
        public string Tag { get; set; }
        public int Id => Command?.ID ?? 1;
        public int Index => Parent.Controls.List.IndexOf(this) + 1;
        public bool Enabled { get => Item.Enabled; set => Item.Enabled = value; }
        public bool Visible { get => Item.Available; set => Item.Available = value; }
        public bool BeginGroup
        {
            get => group != null;
            set
            {
                if (value == (group != null)) return;
                if (value) Parent.Items.Insert(Parent.Items.IndexOf(Item), group = new ToolStripSeparator());
                else { Parent.Items.Remove(group); group = null; }
            }
        }
        public event _CommandBarButtonEvents_ClickEventHandler Click;
        public void Execute()
        {
            bool cancel = false;
            Click?.Invoke(Fwd.Wrap<CommandBarButton>(this), ref cancel);
            if (!cancel) Command?.Exec();
        }
        public void Delete(object temporary) { BeginGroup = false; Parent.Items.Remove(Item); }
    }

    [As(typeof(CommandBarPopup))]
    public sealed class Popup : Ctl
    {
        public Popup(Bar bar, ToolStripItem item) : base(bar, item) { CommandBar = new Bar(null, item.Text, ((ToolStripDropDownItem)item).DropDownItems, true); }
        public Bar CommandBar { get; }
        public Ctls Controls => CommandBar.Controls;
    }

    [As(typeof(CommandBarComboBox))]
    public sealed class Combo : Ctl
    {
        public Combo(Bar bar, ToolStripItem item) : base(bar, item) { }
        ToolStripComboBox Box => (ToolStripComboBox)Item;
        public string Text { get => Box.Text; set => Box.Text = value; }
        public int ListCount => Box.Items.Count;
        public int ListIndex { get => Box.SelectedIndex + 1; set => Box.SelectedIndex = value - 1; }
        public void AddItem(string text, object index) => Box.Items.Add(text);
        public void Clear() => Box.Items.Clear();
    }
}

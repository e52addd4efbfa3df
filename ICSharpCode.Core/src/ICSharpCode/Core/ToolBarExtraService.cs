using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;
namespace ICSharpCode.Core
{
	public static class ToolBarExtraService
	{
		public static BubbleBar CreateBubbleBar(object owner, string addInTreePath)
		{
			return CreateBubbleBar(owner,
				AddInTree.GetTreeNode(addInTreePath));
		}

		public static BubbleBar CreateBubbleBar(object owner, AddInTreeNode treeNode)
		{
			BubbleBar bubbleBar = new BubbleBar();

			bubbleBar.BeginInit();

			BubbleBarTab bbtab = new BubbleBarTab();
			bubbleBar.Tabs.Add(bbtab);
			bubbleBar.TabsVisible = false;

			bubbleBar.ButtonSpacing = 15;

			bubbleBar.Dock = DockStyle.Fill;
			bubbleBar.ImageSizeLarge = new Size(48, 48);
			bubbleBar.ImageSizeNormal = new Size(32, 32);
			bubbleBar.ButtonBackAreaStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Stretch;
			bubbleBar.ButtonBackAreaStyle.BackColor = Color.Transparent;
			bubbleBar.ButtonBackAreaStyle.Border = DevComponents.DotNetBar.eStyleBorderType.None;


			// Only BubbleButton children are kept; builder results of other types are dropped
			// silently.
			bubbleBar.Tabs[0].Buttons.AddRange(CreateBubbleButtons(owner, treeNode));

			bubbleBar.EndInit();
			bubbleBar.Refresh();
			// The watcher is not stored; the LanguageChanged subscription keeps it alive until the
			// bar is disposed.
			new LanguageChangeWatcher(bubbleBar);
			return bubbleBar;

		}

		public static BubbleBar[] CreateBubbleBars(object owner, string addInTreePath)
		{
			AddInTreeNode treeNode;
			try
			{
				treeNode = AddInTree.GetTreeNode(addInTreePath);
			}
			catch (TreePathNotFoundException)
			{
				// A missing path yields null rather than an empty array, so callers must check for
				// null.
				return null;
			}
			List<BubbleBar> list = new List<BubbleBar>();
			foreach(AddInTreeNode node in treeNode.ChildNodes.Values)
			{
				list.Add(CreateBubbleBar(owner,node));
			}

			return list.ToArray();
		}

		public static BubbleButton[] CreateBubbleButtons(object owner, AddInTreeNode treeNode)
		{
			List<BubbleButton> bubbleButtons = new List<BubbleButton>();
			foreach (object button in treeNode.BuildChildItems(owner)) {
				if (button is BubbleButton) {
					bubbleButtons.Add((BubbleButton)button);
				}
			}
			return bubbleButtons.ToArray();
		}

		public static void UpdateBubbleBar(BubbleBar bubbleBar)
		{
			// Assumes the bar was built here with exactly one tab at index zero.
			foreach (BubbleButton button in bubbleBar.Tabs[0].Buttons)
			{
				if (button is IStatusUpdate)
					((IStatusUpdate)button).UpdateStatus();
			}
			bubbleBar.Refresh();
		}

		public static void UpdateBubbleBarText(BubbleBar bubbleBar)
		{
			foreach (BubbleButton button in bubbleBar.Tabs[0].Buttons)
			{
				if (button is IStatusUpdate)
					((IStatusUpdate)button).UpdateText();
			}
			bubbleBar.Refresh();
		}

		class LanguageChangeWatcher
		{
			BubbleBar bubbleBar;

			public LanguageChangeWatcher(BubbleBar bubbleBar)
			{
				this.bubbleBar = bubbleBar;
				bubbleBar.Disposed += Disposed;
				ResourceService.LanguageChanged += OnLanguageChanged;
			}

			void OnLanguageChanged(object sender, EventArgs e)
			{
				ToolBarExtraService.UpdateBubbleBarText(bubbleBar);
			}

			void Disposed(object sender, EventArgs e)
			{
				ResourceService.LanguageChanged -= OnLanguageChanged;
			}
		}
	}

	class ToolBarExtraCommand : BubbleButton, IStatusUpdate
	{
		object caller;
		Codon codon;
		ICommand menuCommand;

		public ToolBarExtraCommand(Codon codon, object caller, bool createCommand)
		{
			this.caller = caller;
			this.codon = codon;
			if (createCommand) {
				menuCommand = (ICommand)codon.AddIn.CreateObject(codon.Properties["class"]);
			}
			// Image and ImageLarge are null on a new button, so these only fill icons the codon
			// names; a missing property leaves the button without that image.
			if (Image == null && codon.Properties.Contains("icon")) {
				Image = ResourceService.GetBitmap(StringParser.Parse(codon.Properties["icon"]));
			}
			if (ImageLarge == null && codon.Properties.Contains("iconlarge")) {
				ImageLarge = ResourceService.GetBitmap(StringParser.Parse(codon.Properties["iconlarge"]));
			}

			UpdateStatus();
			UpdateText();
		}

		protected override void OnClick(ClickEventArgs e)
		{
			base.OnClick(e);
			if (menuCommand == null) {
				// With lazy loading the command is created on the first click and then kept for
				// later clicks.
				menuCommand = (ICommand)codon.AddIn.CreateObject(codon.Properties["class"]);
			}

			if (menuCommand != null) {
				menuCommand.Owner = caller;
				menuCommand.Run();
			}
		}

		public void UpdateStatus()
		{
			if (codon != null) 
			{
				ConditionFailedAction action = codon.GetFailedAction(caller);
				Visible = action != ConditionFailedAction.Exclude;
				bool enable = action != ConditionFailedAction.Disable;
				// An IMenuCommand can only narrow the condition result; it is asked only when
				// conditions left the button enabled and the command already exists, so a lazily
				// loaded command has no say until first clicked.
				if (enable && menuCommand != null && menuCommand is IMenuCommand) {
					enable = ((IMenuCommand)menuCommand).IsEnabled;
				}
				Enabled = enable;
				// Icons are reloaded on every status update while visible, so an icon path
				// containing parser tags follows their current values.
				if (Visible && codon.Properties.Contains("icon"))
				{
					Image = ResourceService.GetBitmap(StringParser.Parse(codon.Properties["icon"]));
				}
				if (Visible && codon.Properties.Contains("iconlarge"))
				{
					ImageLarge = ResourceService.GetBitmap(StringParser.Parse(codon.Properties["iconlarge"]));
				}
			}
		}

		public void UpdateText()
		{
			if (codon != null && codon.Properties.Contains("tooltip"))
			{
				TooltipText = StringParser.Parse(codon.Properties["tooltip"]);
			}

		}
	}

	class TooBarItemExtraDoozer : IDoozer
	{
		/// <summary>
		/// Returning true tells the tree that this doozer builds items itself and conditions are
		/// evaluated per button in UpdateStatus rather than filtering items out.
		/// </summary>
		public bool HandleConditions {
			get {
				return true;
			}
		}
		
		public object BuildItem(object caller, Codon codon, System.Collections.ArrayList subItems)
		{
			string type = codon.Properties.Contains("type") ? codon.Properties["type"] : "Item";
			// The flag is true only when the codon says loadclasslazy="false", so true means the
			// command object is created immediately in the constructor.
			bool createCommand = codon.Properties["loadclasslazy"] == "false";
			switch (type)
			{
				case "Item":
					return new ToolBarExtraCommand(codon, caller, createCommand);
				case "Builder":
					return codon.AddIn.CreateObject(codon.Properties["class"]);
			}
			throw new NotSupportedException("unsupported bubblebar item type : " + type);
		}
	}
}

/*
 * Keeps the dealing rate cells inside a DevExpress FlowLayoutControl at one shared width that
 * fills each row. The constructor wires the size, drag-end, unload, symbol-collection and
 * cell-level events, then resizes once straight away. Every subscribed event ends in
 * ResizeDealingRateCells, and most of them force a layout pass first. Symbol-collection changes
 * are counted, and their resize is queued on the control's dispatcher. Unload detaches the
 * handlers the constructor attached.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MelnoNor.Trading.Components.WPF.Common;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
public class FlowLayoutControlHelper
{
private readonly FlowLayoutControl flowLayoutControl;
private readonly DealingRateBindingDataContext bindingDataContext;
private readonly DealingRateControl dealingRateControl;
private ISynchronizeInvoke invoker;
/// <summary>
/// Counts symbol-collection changes since the last queued resize ran;
/// ResizeDealingRateCellsOnCountChanged resets it to zero.
/// </summary>
private int collectionChangedCount = 0;
public FlowLayoutControlHelper(DealingRateControl dealingRateControl, FlowLayoutControl flowLayoutControl, DealingRateBindingDataContext bindingDataContext)
{
this.flowLayoutControl = flowLayoutControl;
this.bindingDataContext = bindingDataContext;
this.dealingRateControl = dealingRateControl;
flowLayoutControl.SizeChanged -= flowLayoutControl_SizeChanged;
flowLayoutControl.SizeChanged += flowLayoutControl_SizeChanged;
flowLayoutControl.EndDrag -= flowLayoutControl_EndDrag;
flowLayoutControl.EndDrag += flowLayoutControl_EndDrag;
flowLayoutControl.Unloaded -= flowLayoutControl_Unloaded;
flowLayoutControl.Unloaded += flowLayoutControl_Unloaded;
bindingDataContext.SymbolCollectionChanged -= bindingDataContext_SymbolCollectionChanged;
bindingDataContext.SymbolCollectionChanged += bindingDataContext_SymbolCollectionChanged;
dealingRateControl.ChildCellLevelChanged -= dealingRateControl_ChildCellLevelChanged;
dealingRateControl.ChildCellLevelChanged += dealingRateControl_ChildCellLevelChanged;
UpdateLayoutAndResizeDealingRateCells();
}
/// <summary>
/// Created lazily on first use around the dealing rate control's dispatcher, so queued work runs on
/// that control's UI thread.
/// </summary>
public ISynchronizeInvoke Invoker
{
get
{
if (invoker == null)
{
invoker = new WpfSynchronizeInvoke(dealingRateControl.Dispatcher);
}
return invoker;
}
}
void dealingRateControl_ChildCellLevelChanged(object sender, EventArgs e)
{
UpdateLayoutAndResizeDealingRateCells();
}
private void flowLayoutControl_ItemsSizeChanged(object sender, ValueChangedEventArgs<Size> e)
{
UpdateLayoutAndResizeDealingRateCells();
}
private void flowLayoutControl_ItemPositionChanged(object sender, ValueChangedEventArgs<int> e)
{
UpdateLayoutAndResizeDealingRateCells();
}
private void flowLayoutControl_Unloaded(object sender, RoutedEventArgs e)
{
flowLayoutControl.Unloaded -= flowLayoutControl_Unloaded;
flowLayoutControl.EndDrag -= flowLayoutControl_EndDrag;
flowLayoutControl.SizeChanged -= flowLayoutControl_SizeChanged;
bindingDataContext.SymbolCollectionChanged -= bindingDataContext_SymbolCollectionChanged;
dealingRateControl.ChildCellLevelChanged -= dealingRateControl_ChildCellLevelChanged;
}
void flowLayoutControl_EndDrag(object sender, EventArgs e)
{
UpdateLayoutAndResizeDealingRateCells();
}
void bindingDataContext_SymbolCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
{
// A burst of changes queues one call each. The first call to run resizes and resets the count, so
// the later calls find zero and do nothing.
collectionChangedCount++;
Invoker.BeginInvoke(new Action(ResizeDealingRateCellsOnCountChanged), null);
}
void flowLayoutControl_SizeChanged(object sender, SizeChangedEventArgs e)
{
// Height-only changes are skipped because the computed width uses only ContentBounds.Width.
if (e.WidthChanged)
{
ResizeDealingRateCells();
}
}
void ResizeDealingRateCellsOnCountChanged()
{
if (collectionChangedCount > 0)
{
UpdateLayoutAndResizeDealingRateCells();
}
collectionChangedCount = 0;
}
void UpdateLayoutAndResizeDealingRateCells()
{
// A synchronous layout pass first makes ContentBounds and the children reflect the latest change
// before widths are computed.
flowLayoutControl.UpdateLayout();
ResizeDealingRateCells();
}
void ResizeDealingRateCells()
{
var dealingRateCells = GetCurrentDealingRateCells();
if (dealingRateCells.Count < 1)
{
return;
}
// The first cell's limits are applied to all cells, so cells are expected to share the same
// MinWidth and MaxWidth.
var cellMinWidth = dealingRateCells.First().MinWidth;
var cellMaxWidth = dealingRateCells.First().MaxWidth;
var margin = new Thickness();
var cellwidth = flowLayoutControl.ContentBounds.Width;
// Example: a content width of 700, MinWidth 200 and LayerSpace 10 fit 3 cells with 70 left over,
// so each cell becomes 200 + 70/3 ≈ 223.3. A content width at or below MinWidth keeps cells at
// MinWidth.
var newCellWidth = cellwidth <= cellMinWidth ? cellMinWidth : CalculateCellWidth(cellwidth, (int)cellMinWidth, (int)flowLayoutControl.LayerSpace);
// WPF still clamps each cell to MaxWidth, so a left margin of half the excess shifts it toward the
// middle of its slot. Example: 260 against a MaxWidth of 240 gives a left margin of 10.
if (newCellWidth > cellMaxWidth)
{
var left = (int)(newCellWidth - cellMaxWidth) / 2;
margin = new Thickness(left, 0, 0, 0);
}
foreach (var dealingRateCell in dealingRateCells)
{
dealingRateCell.Width = newCellWidth;
// The margin is written even when it is zero, so an offset from an earlier wider layout does not
// linger.
dealingRateCell.Margin = margin;
}
}
private List<DealingRateCell> GetCurrentDealingRateCells()
{
// Only ContentControl children are searched. Each one is walked for a DealingRateCell, and
// children with none are skipped.
var childrens = from child in flowLayoutControl.Children.OfType<ContentControl>() select child;
var dealingRateCells = new List<DealingRateCell>();
foreach (var children in childrens)
{
var dealingRateCell = VisualTreeUtils.FindVisualChild<DealingRateCell>(children);
if (dealingRateCell != null)
{
dealingRateCells.Add(dealingRateCell);
}
}
return dealingRateCells;
}
private double CalculateCellWidth(double controlWidth, int cellMinimumWidth, int layerSpace)
{
// The int cast makes this an integer division, counting whole cells that each carry their
// LayerSpace. The leftover width is split equally among them, and if fewer than one cell fits the
// minimum width is returned.
double numberOfCell = (int)controlWidth / (cellMinimumWidth + layerSpace);
double reminder = controlWidth % (cellMinimumWidth + layerSpace);
return numberOfCell < 1 ? cellMinimumWidth : cellMinimumWidth + (reminder / numberOfCell);
}
}
}

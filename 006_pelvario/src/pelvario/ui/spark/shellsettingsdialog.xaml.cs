/*
 * Settings dialog code-behind whose main logic reorders PNL anchor items by horizontal drag and
 * drop. On Loaded, the items control gets a drag-start subscription. A drag dims the item under
 * the pointer, shows a snapshot of it following the mouse with an insertion marker, and runs a WPF
 * DoDragDrop carrying the item. A drop moves that item within the ObservableCollection. All
 * per-drag state lives in drag_op, and disposing it restores the cursor, AllowDrop, opacity and
 * is_dragging.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Point = System.Windows.Point;
using DataFormats = System.Windows.DataFormats;
using String = System.String;
using briribex.api;
using briribex.shell.pnl;
using pelvario.ui.utilities;
using pelvario.ui.utility;
using pelvario.ui.controls;
using pelvario.ui.controls.adorners;
using pelvario.ui.extensions;
using pelvario.utils;

namespace pelvario.ui.spark {
	public partial class ShellSettingsDialog : Window {
		public const String ResetToFactoryKey = "Reset";
		public const String CopyFromOtherKey  = "Copy";

		public const String LocalProfileItemTemplateKey = "LocalProfileItemTemplate";
		public const String SaveAsStyleKey = "SaveAsStyle";

		public const String SecurityMapKey = "SecurityMap";

		/// <summary>
		/// Holds the drag behavior for the most recently loaded items control, combining drag-op
		/// cleanup with the drag-start subscription.
		/// </summary>
		IDisposable _pnl_anchor_items_drag_drop_behavior;

		public ShellSettingsDialog() {
			InitializeComponent();
		}

		void _pnl_anchor_items_loaded(object sender, RoutedEventArgs e) {
			// Loaded can fire again, so the previous behavior is torn down first to avoid stacked
			// subscriptions.
			Disposable.dispose(ref _pnl_anchor_items_drag_drop_behavior);

			if (!(sender is ItemsControl ic)) {
				return;
			}

			var is_dragging = false;
			IDisposable drag_op = null;
			_pnl_anchor_items_drag_drop_behavior = Disposable.Create(() => {
				Disposable.dispose(ref drag_op);
			});

			var drag_start_sub = DragDropHelper
				.subscribe_drag_start(ic)
				.Subscribe(pt => {
					// Drag starts are ignored while a drag is already running.
					if (!is_dragging) {
						// The pointer must hit inside an item container that maps back to a real
						// item, not UnsetValue.
						if (ic.InputHitTest(pt) is DependencyObject ht
							&& ic.ContainerFromElement(ht) is FrameworkElement item_view
							&& ic.ItemContainerGenerator.ItemFromContainer(item_view) is { } item
							&& item != DependencyProperty.UnsetValue
						) {
							item_view.SetCurrentValue(OpacityProperty, 0.5);
							is_dragging = true;
							var size = item_view.RenderSize;
							var visual = new DrawingVisual();
							using (var dc = visual.RenderOpen()) {
								dc.DrawRoundedRectangle(
									new VisualBrush(item_view) {
										Stretch = Stretch.Uniform
									},
									null,
									new Rect(size),
									0.0,
									0.0
								);
							}

							// The window itself accepts the drop, since the drop and drag handlers
							// below are subscribed on this window.
							SetCurrentValue(CursorProperty, Cursors.ScrollWE);
							SetCurrentValue(AllowDropProperty, true);
							is_dragging = true;
							var ops = new CompositeDisposable {
								MouseTraceAdorner.trace_drag(root_grid, visual, size),
								DragDropHelper.connect_horizontal_insertion_adorner(ic, root_grid),
								this.SubscribePreviewDrop((_, drop_e) => {
									// The drop is marked handled even when it is not ours or no
									// drag is running.
									drop_e.Handled = true;
									if (!is_dragging) {
										return;
									}

									// Drag state is torn down before reordering, which clears
									// is_dragging and the visual cues.
									Disposable.dispose(ref drag_op);
									// The dragged object is an AnchorItemVM under the string
									// format, and a list of one item has nothing to reorder.
									if (drop_e.Data.GetDataPresent(DataFormats.StringFormat)
										&& drop_e.Data.GetData(DataFormats.StringFormat) is PNLSettingsVM.AnchorItemVM avm
										&& ic.ItemsSource is ObservableCollection<PNLSettingsVM.AnchorItemVM> items
										&& items.Count > 1
									) {
										var drop_pos  = drop_e.GetPosition(this);
										if (!(InputHitTest(drop_pos) is DependencyObject drop_ht2))
											return;

										var old_idx = items.IndexOf(avm);

										// Hit-testing may not land on an item container; in that case the
										// ItemContainerGenerator is used to find the first item under or after the drop point
										var drop_item = default(FrameworkElement);
										var idx = -1;
										if (ic.ContainerFromElement(drop_ht2) is FrameworkElement v) {
											drop_item = v;
											if (v.DataContext is PNLSettingsVM.AnchorItemVM target) {
												idx = items.IndexOf(target);
											}
										} else {
											idx = 0;
											// Finds the first container whose right edge reaches
											// the drop X. With three 100-wide items from x=0, a
											// drop at 150 stops at index 1, since 100+100 >= 150.
											// If no edge reaches it, idx ends at Items.Count and
											// is clamped below.
											for (; idx < ic.Items.Count; idx ++) {
												var ce = ic.ItemContainerGenerator.ContainerFromIndex(idx);
												if (!(ce is FrameworkElement fe))
													continue;

												drop_item = fe;
												var x = fe.TranslatePoint(new Point(0, 0), this).X;
												if (x + fe.ActualWidth >= drop_pos.X) break;
											}
										}

										// This happens when the hit container's DataContext is no
										// AnchorItemVM in the list.
										if (idx < 0) {
											// couldn't find an item under or after, no point
											return;
										}

										if (idx >= items.Count) {
											idx = items.Count - 1;
										}

										// If the dragged item is no longer in the collection,
										// nothing moves.
										if (old_idx >= 0)
											items.Move(old_idx, idx);
									}
								}),
								this.SubscribePreviewMouseUp((_, __) => {
									Disposable.dispose(ref drag_op);
								}),
								this.SubscribePreviewDragOver(_drag_move),
								this.SubscribePreviewDragLeave(_drag_move),
								this.SubscribePreviewDragEnter(_drag_move)
							};

							// Added last, so it runs with the other cleanups whenever drag_op is
							// disposed.
							ops.Add(() => {
								ClearValue(CursorProperty);
								ClearValue(AllowDropProperty);
								item_view.ClearValue(OpacityProperty);
								is_dragging = false;
							});

							Disposable.replace(ref drag_op, ops);

							// DoDragDrop blocks until the drop or cancel, so the dispose that
							// follows also cleans up a cancelled drag.
							DragDrop.DoDragDrop(this, new DataObject(DataFormats.StringFormat, item),
								DragDropEffects.Move);
							Disposable.dispose(ref drag_op);
						}
					}
				});
			// Keeps the drag-op cleanup together with the drag-start subscription so one dispose
			// ends both.
			_pnl_anchor_items_drag_drop_behavior = new CompositeDisposable(_pnl_anchor_items_drag_drop_behavior, drag_start_sub);
		}

		/// <summary>
		/// Sets the Move effect on enter, over and leave, so the pointer shows a move while
		/// dragging over the window.
		/// </summary>
		internal static void _drag_move(object s, DragEventArgs de) {
			de.Effects = DragDropEffects.Move;
		}
	}
}

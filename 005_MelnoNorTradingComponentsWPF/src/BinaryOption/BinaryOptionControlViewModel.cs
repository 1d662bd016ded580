/*
 * Holds the collection of trading cells that the WPF control binds to. The collection is created
 * once and has no setter, so only its contents change.
 */
using System.Collections.ObjectModel;
namespace MelnoNor.Trading.Components.WPF.BinaryOption
{
   public class BinaryOptionControlViewModel
   {
       private ObservableCollection<BinaryOptionCellViewModel> binaryOptionCells = new ObservableCollection<BinaryOptionCellViewModel>();
       public BinaryOptionControlViewModel()
       {
       }
       public ObservableCollection<BinaryOptionCellViewModel> BinaryOptionCells
       {
           get { return binaryOptionCells; }
       }
   }
}

/*
 * A serializable snapshot of a DealingRateGroup. The constructor copies the group name and
 * expanded flag, then converts each cell view model into a DealingRateSymbolSerializationInfo,
 * keeping the collection's order. The snapshot holds only plain values and an array; the live
 * group and its observable collection are not kept.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    [Serializable]
    public class DealingRateGroupSerializationInfo
    {
        #region Fields

        /// <summary>
        /// The group name.
        /// </summary>
        private string groupName;

        /// <summary>
        /// The info of all symbols in this group
        /// </summary>
        private DealingRateSymbolSerializationInfo[] dealingRateSymbolsInfo;

        private bool isExpanded;

        #endregion

        #region Constructors and Destructors

        public DealingRateGroupSerializationInfo(DealingRateGroup group)
        {
            this.GroupName = group.GroupName;
            this.IsExpanded = group.IsExpanded;
            this.SetDealingRateSymbolsInfo(group);
        }

        #endregion

        #region Public Properties

        public string GroupName
        {
            get
            {
                return this.groupName;
            }

            set
            {
                this.groupName = value;
            }
        }

        public DealingRateSymbolSerializationInfo[] DealingRateSymbolsInfo
        {
            get
            {
                return this.dealingRateSymbolsInfo;
            }

            set
            {
                this.dealingRateSymbolsInfo = value;
            }
        }

        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }

            set
            {
                this.isExpanded = value;
            }
        }



        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Builds a new array each time and replaces any earlier one. An empty group yields an
        /// empty array, not null. Because the symbol-info constructor throws on null, a single null
        /// entry aborts the whole conversion.
        /// </summary>
        public void SetDealingRateSymbolsInfo(DealingRateGroup group)
        {
            var infoList = new List<DealingRateSymbolSerializationInfo>();
            DealingRateSymbolSerializationInfo symbolInfo;

            foreach (var symbol in group.DealingRateSymbols) {
                symbolInfo = new DealingRateSymbolSerializationInfo(symbol);
                infoList.Add(symbolInfo);
            }

            this.DealingRateSymbolsInfo = infoList.ToArray();
        }

        #endregion

    }
}

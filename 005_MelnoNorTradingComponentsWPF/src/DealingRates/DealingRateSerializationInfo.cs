/*
 * Holds the saved state of the dealing-rate component, which is its group settings and its cell
 * style. It takes part in .NET ISerializable serialization. Writing goes through GetObjectData and
 * reading goes through the protected constructor. Both hand the work to
 * SerializationFieldNameSerializer, which stores each field under the key named in its
 * SerializationFieldName attribute.
 */
using System;
using System.Runtime.Serialization;
using MelnoNor.Trading.DealingRates;
using MelnoNor.Trading.Serialization;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    [ Serializable ]
	[ SerializationTypeName( ThisTypeName ) ]
    public class DealingRateSerializationInfo : ComponentSerializationInfo, ISerializable
    {
		/// <summary>
		/// ThisTypeName names the type in the SerializationTypeName attribute; the other two
		/// constants are the keys the two fields are stored under, so changing them affects how
		/// saved data is found.
		/// </summary>
		private const string ThisTypeName = "DealingRateSerializationInfo";
		private const string DealingRateGroupInfo = "DealingRateGroupInfo";
		private const string DealingRateCellStyle = "DealingRateCellStyle";

		public DealingRateSerializationInfo()
		{
			
		}

        /// <summary>
        /// Used by the formatter when reading; fills the fields from the stored entries instead of
        /// running the public constructor.
        /// </summary>
        protected DealingRateSerializationInfo( SerializationInfo info, StreamingContext context )
        {
            SerializationFieldNameSerializer.Default.DeserializeObject( info, context, this );
        }

        /// <summary>
        /// Null until a collection is assigned.
        /// </summary>
        [ SerializationFieldName( DealingRateGroupInfo ) ]
		private DealingRateGroupSerializationInfo[] dealingRateGroupsInfoCollections = null;
		public DealingRateGroupSerializationInfo[] DealingRateGroupsInfoCollections
		{
			get
			{
				return this.dealingRateGroupsInfoCollections;
			}
			set
			{
				this.dealingRateGroupsInfoCollections = value;
			}
		}

		/// <summary>
		/// Holds the saved cell style; the first style when none was stored.
		/// </summary>
		[SerializationFieldName( DealingRateCellStyle )]
		private DealingRateCellStyle dealingRateCellStyleInfo;
		public DealingRateCellStyle DealingRateCellStyleInfo
		{
			get
			{
				return this.dealingRateCellStyleInfo;
			}
			set
			{
				this.dealingRateCellStyleInfo = value;
			}
		}
		
		/// <summary>
		/// Writes each attributed field under its key, so the keys must stay in step with the ones
		/// the constructor reads.
		/// </summary>
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            SerializationFieldNameSerializer.Default.GetObjectData( info, context, this );
        }
    }
}

/*
 * Upserts the latest reading of each sensor kind into its own collection, keyed by DeviceId, using
 * collections taken from the _dbContext field. Every method follows the same steps. A null
 * argument returns a fresh empty instance without touching the database. Otherwise the method
 * looks for at most one stored document with the same DeviceId. It inserts the argument when none
 * exists, replaces the found document with it otherwise, and then returns null.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using MonitoringStation.Models.LastReading;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MonitoringStation.Repository
{
    public partial class LastReadingMongoDbRepository : ILastReadingMongoDbRepository
    {
        /// <summary>
        /// A non-null return means the argument was null and nothing was written; null means the
        /// write completed.
        /// </summary>
        public async Task<ArrLastReadingNew?> CreateARRLastReading(ArrLastReadingNew arr)
        {
            if (arr == null)
            {
                return new ArrLastReadingNew();
            }

            IMongoCollection<ArrLastReadingNew> lastReadingCollection = _dbContext.ArrLastReading;

            // The filter names the stored element by the literal "DeviceId", so it matches only if
            // the property is stored under that name. A null DeviceId builds a null equality,
            // which in MongoDB matches documents where the field is null or absent.
            FilterDefinition<ArrLastReadingNew> filter = Builders<ArrLastReadingNew>.Filter.Eq("DeviceId", arr.DeviceId);
            // Limit(1) fetches at most one document, used only to test whether one exists.
            var existing = await lastReadingCollection.Find(filter).Limit(1).ToListAsync();
            // When a match exists, FindOneAndReplaceAsync swaps the whole stored document for the
            // argument, so the stored document ends up holding only what the argument serializes
            // to. The prior document it returns is discarded.
            if (existing.Count == 0)
            {
                await lastReadingCollection.InsertOneAsync(arr);
            }
            else
                await lastReadingCollection.FindOneAndReplaceAsync(filter, arr);
            // Reached after both the insert and the replace, so success always returns null.
            return null;
        }

        /// <summary>
        /// Same upsert as the rain method. Its insert branch returns null early, which gives the
        /// same result.
        /// </summary>
        public async Task<AwsLastReadingNew?> CreateAWSLastReading(AwsLastReadingNew aws)
        {
            if (aws == null)
            {
                return new AwsLastReadingNew();
            }

            IMongoCollection<AwsLastReadingNew> lastReadingCollection = _dbContext.AwsLastReading;
            FilterDefinition<AwsLastReadingNew> filter = Builders<AwsLastReadingNew>.Filter.Eq("DeviceId", aws.DeviceId);
            var existing = await lastReadingCollection.Find(filter).Limit(1).ToListAsync();
            if (existing.Count == 0)
            {
                await lastReadingCollection.InsertOneAsync(aws);
                return null;
            }
            else
                await lastReadingCollection.FindOneAndReplaceAsync(filter, aws);
            return null;
        }

        /// <summary>
        /// Upserts a combined water level and rain reading into its collection by DeviceId.
        /// </summary>
        public async Task<AwlrArrLastReadingNew?> CreateAWLRARRLastReading(AwlrArrLastReadingNew awlrArr)
        {
            if (awlrArr == null)
            {
                return new AwlrArrLastReadingNew();
            }
            IMongoCollection<AwlrArrLastReadingNew> lastReadingCollection = _dbContext.AwlrArrLastReading;
            FilterDefinition<AwlrArrLastReadingNew> filter = Builders<AwlrArrLastReadingNew>.Filter.Eq("DeviceId", awlrArr.DeviceId);
            var existing = await lastReadingCollection.Find(filter).Limit(1).ToListAsync();
            if (existing.Count == 0)
            {
                await lastReadingCollection.InsertOneAsync(awlrArr);
                return null;
            }
            else
                await lastReadingCollection.FindOneAndReplaceAsync(filter, awlrArr);
            return null;
        }

        /// <summary>
        /// Water quality readings go to the collection exposed as WqmsLastReading.
        /// </summary>
        public async Task<WaterQualityLastReading?> CreateWQMSLastReading(WaterQualityLastReading wqms)
        {
            if (wqms == null)
            {
                return new WaterQualityLastReading();
            }
            IMongoCollection<WaterQualityLastReading> lastReadingCollection = _dbContext.WqmsLastReading;
            FilterDefinition<WaterQualityLastReading> filter = Builders<WaterQualityLastReading>.Filter.Eq("DeviceId", wqms.DeviceId);
            var existing = await lastReadingCollection.Find(filter).Limit(1).ToListAsync();
            if (existing.Count == 0)
            {
                await lastReadingCollection.InsertOneAsync(wqms);
                return null;
            }
            else
                await lastReadingCollection.FindOneAndReplaceAsync(filter, wqms);
            return null;
        }

        /// <summary>
        /// Same upsert for flow meter readings; returns null after either branch.
        /// </summary>
        public async Task<FlowmeterLastReading?> CreateFLOWMETERLastReading(FlowmeterLastReading fm)
        {
            if (fm == null)
            {
                return new FlowmeterLastReading();
            }
            IMongoCollection<FlowmeterLastReading> lastReadingCollection = _dbContext.FlowmeterLastReading;
            FilterDefinition<FlowmeterLastReading> filter = Builders<FlowmeterLastReading>.Filter.Eq("DeviceId", fm.DeviceId);
            var existing = await lastReadingCollection.Find(filter).Limit(1).ToListAsync();
            if (existing.Count == 0)
            {
                await lastReadingCollection.InsertOneAsync(fm);
            }
            else
                await lastReadingCollection.FindOneAndReplaceAsync(filter, fm);
            return null;
        }

        /// <summary>
        /// Same upsert for piezometer readings.
        /// </summary>
        public async Task<PiezometerLastReading?> CreatePIEZOMETERLastReading(PiezometerLastReading piezo)
        {
            if (piezo == null)
            {
                return new PiezometerLastReading();
            }

            IMongoCollection<PiezometerLastReading> lastReadingCollection = _dbContext.PiezometerLastReading;
            FilterDefinition<PiezometerLastReading> filter = Builders<PiezometerLastReading>.Filter.Eq("DeviceId", piezo.DeviceId);
            var existing = await lastReadingCollection.Find(filter).Limit(1).ToListAsync();
            if (existing.Count == 0)
            {
                await lastReadingCollection.InsertOneAsync(piezo);
            }
            else
                await lastReadingCollection.FindOneAndReplaceAsync(filter, piezo);
            return null;
        }

        /// <summary>
        /// Same upsert for V-notch readings, the last of the seven kinds held by the context.
        /// </summary>
        public async Task<VNotchLastReading?> CreateVNOTCHLastReading(VNotchLastReading vnotch)
        {
            if (vnotch == null)
            {
                return new VNotchLastReading();
            }

            IMongoCollection<VNotchLastReading> lastReadingCollection = _dbContext.VNotchLastReading;
            FilterDefinition<VNotchLastReading> filter = Builders<VNotchLastReading>.Filter.Eq("DeviceId", vnotch.DeviceId);
            var existing = await lastReadingCollection.Find(filter).Limit(1).ToListAsync();
            if (existing.Count == 0)
            {
                await lastReadingCollection.InsertOneAsync(vnotch);
            }
            else
                await lastReadingCollection.FindOneAndReplaceAsync(filter, vnotch);
            return null;
        }
    }
}

/*
 * Copies sync entries between database and DTO form with identical field names, passing JSON data,
 * hash and both timestamps through unchanged.
 */
using BabySleepTracker.Models.Db.DataSync;
using BabySleepTracker.Models.Dto.DataSync;

namespace BabySleepTracker.Infrastructure.Data.Converters.DataSync;

public static class DataSyncConverter
{
    /// <summary>
    /// No hash is computed or checked here; the stored Hash is carried over as is, and a null db
    /// throws on the first property read.
    /// </summary>
    public static DataSyncDto ToDto(this DataSyncDb db)
    {
        return new DataSyncDto
        {
            DbId = db.DbId,
            Key = db.Key,
            JsonData = db.JsonData,
            Hash = db.Hash,
            LocalTimestamp = db.LocalTimestamp,
            ServerTimestamp = db.ServerTimestamp
        };
    }
    
    public static DataSyncDb ToDb(this DataSyncDto dto)
    {
        return new DataSyncDb
        {
            DbId = dto.DbId,
            Key = dto.Key,
            JsonData = dto.JsonData,
            Hash = dto.Hash,
            LocalTimestamp = dto.LocalTimestamp,
            ServerTimestamp = dto.ServerTimestamp
        };
    }
}

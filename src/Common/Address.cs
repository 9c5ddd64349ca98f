/*
 * Holds an address, a phone number and a customer lookup, each mapped onto one stored procedure of
 * the Mercury database through DataAccess. Address.Fill copies the first row that FindAddresses
 * returns into the properties. Address.Save and Phone.Save pass their properties as named
 * parameters to AddressInsertUpdate and PhoneInsertUpdate. CustomerInfo.LoadCustomerByID only runs
 * GetCustomer to test whether a row comes back.
 */
using System;
using System.Data;
using CALBETEC.Mercury.Common.Data;

namespace CALBETEC.Mercury.Common
{
    /// <summary>
    /// An address of a customer, recipient, message or card (its owner is IndvOrgTypeCode and IndvOrgID).
    /// </summary>
    public class Address
    {
        public int AddressType { get; set; }
        public string IndvOrgTypeCode { get; set; }
        public int IndvOrgID { get; set; }
        public string FirmName { get; set; }
        public string StreetAddress { get; set; }
        public int CityID { get; set; }
        public string CityName { get; set; }
        public int StateProvinceID { get; set; }
        public string StateProvinceName { get; set; }
        public string PostalCode { get; set; }
        public int CountryID { get; set; }
        public string CountryName { get; set; }
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public int PrimaryInd { get; set; }
        public int VerifiedInd { get; set; }

        /// <summary>
        /// Loads the primary address of an owner; leaves the address empty when it has none.
        /// </summary>
        public void Fill(string indvOrgTypeCode, int indvOrgID)
        {
            DataSet ds = DataAccess.ExecuteDataset(Database.Mercury, CommandType.StoredProcedure, "FindAddresses",
                DataAccess.CreateParameter(Database.Mercury, "@orgID", indvOrgID),
                DataAccess.CreateParameter(Database.Mercury, "@orgType", indvOrgTypeCode));
            // The owner is set before the empty check, so even with no row the object names its
            // owner; all other properties keep their current values (null or 0 on a new Address),
            // and a later Save would store those under that owner.
            IndvOrgTypeCode = indvOrgTypeCode;
            IndvOrgID = indvOrgID;
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return;
            }
            // Only the first row is used; any further rows are ignored.
            DataRow row = ds.Tables[0].Rows[0];
            // ADDRESS_TYP_ID and PRIMARY_IND must not be null: Convert.ToInt32 throws
            // InvalidCastException on DBNull.
            AddressType = Convert.ToInt32(row["ADDRESS_TYP_ID"]);
            // as string turns a DBNull column into null.
            FirmName = row["FIRM_NAME"] as string;
            StreetAddress = row["ADDRESS"] as string;
            CityName = row["CITY"] as string;
            StateProvinceName = row["STATE_PROV"] as string;
            PostalCode = row["POSTAL_CODE"] as string;
            CountryName = row["COUNTRY"] as string;
            // A null latitude, longitude or VERIFIED_IND becomes 0, so a stored 0 cannot be told
            // apart from a missing value.
            Latitude = row["LATITUDE"] is DBNull ? 0 : Convert.ToDecimal(row["LATITUDE"]);
            Longitude = row["LONGITUDE"] is DBNull ? 0 : Convert.ToDecimal(row["LONGITUDE"]);
            PrimaryInd = Convert.ToInt32(row["PRIMARY_IND"]);
            VerifiedInd = row["VERIFIED_IND"] is DBNull ? 0 : Convert.ToInt32(row["VERIFIED_IND"]);
        }

        /// <summary>
        /// Stores the address as its owner's address of its type.
        /// </summary>
        public void Save()
        {
            // Sends the owner, the type and every column that Fill reads, so a Fill followed by
            // Save writes back the loaded values.
            DataAccess.ExecuteNonQuery(Database.Mercury, CommandType.StoredProcedure, "AddressInsertUpdate",
                DataAccess.CreateParameter(Database.Mercury, "@addressTypID", AddressType),
                DataAccess.CreateParameter(Database.Mercury, "@indvOrgTypCD", IndvOrgTypeCode),
                DataAccess.CreateParameter(Database.Mercury, "@indvOrgID", IndvOrgID),
                DataAccess.CreateParameter(Database.Mercury, "@firmName", FirmName),
                DataAccess.CreateParameter(Database.Mercury, "@address", StreetAddress),
                DataAccess.CreateParameter(Database.Mercury, "@city", CityName),
                DataAccess.CreateParameter(Database.Mercury, "@stateProv", StateProvinceName),
                DataAccess.CreateParameter(Database.Mercury, "@postalCode", PostalCode),
                DataAccess.CreateParameter(Database.Mercury, "@country", CountryName),
                DataAccess.CreateParameter(Database.Mercury, "@latitude", Latitude),
                DataAccess.CreateParameter(Database.Mercury, "@longitude", Longitude),
                DataAccess.CreateParameter(Database.Mercury, "@primaryInd", PrimaryInd),
                DataAccess.CreateParameter(Database.Mercury, "@verifiedInd", VerifiedInd));
        }
    }

    /// <summary>
    /// A phone number of a customer, recipient or message (its owner is IndvOrgType and IndvOrgID).
    /// </summary>
    public class Phone
    {
        public string IndvOrgType { get; set; }
        public int IndvOrgID { get; set; }
        public int PhoneType { get; set; }
        public int PrimaryIndicator { get; set; }
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Stores the number as its owner's phone of its type.
        /// </summary>
        public void Save()
        {
            // The owner, type, primary flag and number are all sent; PhoneType and IndvOrgType are
            // 0 and null if never set.
            DataAccess.ExecuteNonQuery(Database.Mercury, CommandType.StoredProcedure, "PhoneInsertUpdate",
                DataAccess.CreateParameter(Database.Mercury, "@phoneTypID", PhoneType),
                DataAccess.CreateParameter(Database.Mercury, "@indvOrgTypCD", IndvOrgType),
                DataAccess.CreateParameter(Database.Mercury, "@indvOrgID", IndvOrgID),
                DataAccess.CreateParameter(Database.Mercury, "@primaryInd", PrimaryIndicator),
                DataAccess.CreateParameter(Database.Mercury, "@phoneNumber", PhoneNumber));
        }
    }

    /// <summary>
    /// A customer of the store.
    /// </summary>
    public class CustomerInfo
    {
        /// <summary>
        /// Returns whether the customer exists.
        /// </summary>
        public bool LoadCustomerByID(int custID)
        {
            DataSet ds = DataAccess.ExecuteDataset(Database.Mercury, CommandType.StoredProcedure, "GetCustomer",
                DataAccess.CreateParameter(Database.Mercury, "@custID", custID));
            // True when the first result table has at least one row; nothing from the row is kept,
            // so this only tests existence.
            return ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0;
        }
    }
}

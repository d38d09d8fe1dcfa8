namespace pelvario.ui {
    using System;
    using Google.Protobuf;
    using Google.Protobuf.Collections;
    using Google.Protobuf.Reflection;
    using pb = global::Google.Protobuf;
    using pbc = global::Google.Protobuf.Collections;
    using pbr = global::Google.Protobuf.Reflection;
    using scg = global::System.Collections.Generic;

    #region Messages
    public sealed class ApplicationSettings : pb::IMessage<ApplicationSettings>
        , briribex.api.IImmutableMessage {
        private static readonly pb::MessageParser<ApplicationSettings> _parser = new pb::MessageParser<ApplicationSettings>(() => new ApplicationSettings());
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<ApplicationSettings> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            get { return global::pelvario.ui.UISettingsReflection.Descriptor.MessageTypes[4]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ApplicationSettings() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ApplicationSettings(ApplicationSettings other) : this() {
            general_ = other.general_ != null ? other.general_.Clone() : null;
            ladderSettings_ = other.ladderSettings_.Clone();
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ApplicationSettings Clone() {
            return new ApplicationSettings(this);
        }

        /// <summary>Field number for the "general" field.</summary>
        public const int GeneralFieldNumber = 1;
        private global::pelvario.ui.GeneralSettings general_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::pelvario.ui.GeneralSettings General {
            get { return general_; }
            set {
                general_ = value;
            }
        }

        /// <summary>Field number for the "ladder_settings" field.</summary>
        public const int LadderSettingsFieldNumber = 2;
        private static readonly pbc::MapField<string, global::pelvario.ui.LadderSettings>.Codec _map_ladderSettings_codec
            = new pbc::MapField<string, global::pelvario.ui.LadderSettings>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForMessage(18, global::pelvario.ui.LadderSettings.Parser), 18);
        private readonly pbc::MapField<string, global::pelvario.ui.LadderSettings> ladderSettings_ = new pbc::MapField<string, global::pelvario.ui.LadderSettings>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::MapField<string, global::pelvario.ui.LadderSettings> LadderSettings {
            get { return ladderSettings_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as ApplicationSettings);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(ApplicationSettings other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (!object.Equals(General, other.General)) return false;
            if (!LadderSettings.Equals(other.LadderSettings)) return false;
            return object.Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
            if (general_ != null) hash ^= General.GetHashCode();
            hash ^= LadderSettings.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            if (general_ != null) {
                output.WriteRawTag(10);
                output.WriteMessage(General);
            }
            ladderSettings_.WriteTo(output, _map_ladderSettings_codec);
            if (_unknownFields != null) {
                _unknownFields.WriteTo(output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (general_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(General);
            }
            size += ladderSettings_.CalculateSize(_map_ladderSettings_codec);
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(ApplicationSettings other) {
            if (other == null) {
                return;
            }
            if (other.general_ != null) {
                if (general_ == null) {
                    general_ = new global::pelvario.ui.GeneralSettings();
                }
                General.MergeFrom(other.General);
            }
            ladderSettings_.Add(other.ladderSettings_);
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                    default:
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 10: {
                        if (general_ == null) {
                            general_ = new global::pelvario.ui.GeneralSettings();
                        }
                        input.ReadMessage(general_);
                        break;
                    }
                    case 18: {
                        ladderSettings_.AddEntriesFrom(input, _map_ladderSettings_codec);
                        break;
                    }
                }
            }
        }

        pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return Descriptor; } }
        public global::pelvario.ui.ApplicationSettingsImmutable immutable(){
          return new global::pelvario.ui.ApplicationSettingsImmutable(this);
        }
    }
    public sealed class GeneralSettings : pb::IMessage<GeneralSettings>
        , briribex.api.IImmutableMessage {
        private static readonly pb::MessageParser<GeneralSettings> _parser = new pb::MessageParser<GeneralSettings>(() => new GeneralSettings());
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<GeneralSettings> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            get { return global::pelvario.ui.UISettingsReflection.Descriptor.MessageTypes[5]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public GeneralSettings() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public GeneralSettings(GeneralSettings other) : this() {
            tabWidth_ = other.tabWidth_;
            tabHeight_ = other.tabHeight_;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public GeneralSettings Clone() {
            return new GeneralSettings(this);
        }

        /// <summary>Field number for the "tabWidth" field.</summary>
        public const int TabWidthFieldNumber = 1;
        private double tabWidth_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public double TabWidth {
            get { return tabWidth_; }
            set {
                tabWidth_ = value;
            }
        }

        /// <summary>Field number for the "tabHeight" field.</summary>
        public const int TabHeightFieldNumber = 2;
        private double tabHeight_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public double TabHeight {
            get { return tabHeight_; }
            set {
                tabHeight_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as GeneralSettings);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(GeneralSettings other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(TabWidth, other.TabWidth)) return false;
            if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(TabHeight, other.TabHeight)) return false;
            return object.Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
            if (TabWidth != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(TabWidth);
            if (TabHeight != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(TabHeight);
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            if (TabWidth != 0D) {
                output.WriteRawTag(9);
                output.WriteDouble(TabWidth);
            }
            if (TabHeight != 0D) {
                output.WriteRawTag(17);
                output.WriteDouble(TabHeight);
            }
            if (_unknownFields != null) {
                _unknownFields.WriteTo(output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (TabWidth != 0D) {
                size += 1 + 8;
            }
            if (TabHeight != 0D) {
                size += 1 + 8;
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(GeneralSettings other) {
            if (other == null) {
                return;
            }
            if (other.TabWidth != 0D) {
                TabWidth = other.TabWidth;
            }
            if (other.TabHeight != 0D) {
                TabHeight = other.TabHeight;
            }
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                    default:
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 9: {
                        TabWidth = input.ReadDouble();
                        break;
                    }
                    case 17: {
                        TabHeight = input.ReadDouble();
                        break;
                    }
                }
            }
        }

        pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return Descriptor; } }
        public global::pelvario.ui.GeneralSettingsImmutable immutable(){
          return new global::pelvario.ui.GeneralSettingsImmutable(this);
        }
    }
    public sealed class ColumnOrder : pb::IMessage<ColumnOrder>
        , briribex.api.IImmutableMessage {
        private static readonly pb::MessageParser<ColumnOrder> _parser = new pb::MessageParser<ColumnOrder>(() => new ColumnOrder());
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<ColumnOrder> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            get { return global::pelvario.ui.UISettingsReflection.Descriptor.MessageTypes[9]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ColumnOrder() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ColumnOrder(ColumnOrder other) : this() {
            security_ = other.security_;
            time_ = other.time_;
            user_ = other.user_;
            account_ = other.account_;
            exchange_ = other.exchange_;
            orders_ = other.orders_;
            side_ = other.side_;
            status_ = other.status_;
            price_ = other.price_;
            quantity_ = other.quantity_;
            filled_ = other.filled_;
            averagePrice_ = other.averagePrice_;
            flatOrderParams_ = other.flatOrderParams_;
            briribexOrder_ = other.briribexOrder_;
            exchangeOrder_ = other.exchangeOrder_;
            details_ = other.details_;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ColumnOrder Clone() {
            return new ColumnOrder(this);
        }

        /// <summary>Field number for the "security" field.</summary>
        public const int SecurityFieldNumber = 100;
        private bool security_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Security {
            get { return security_; }
            set {
                security_ = value;
            }
        }

        /// <summary>Field number for the "time" field.</summary>
        public const int TimeFieldNumber = 101;
        private bool time_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Time {
            get { return time_; }
            set {
                time_ = value;
            }
        }

        /// <summary>Field number for the "user" field.</summary>
        public const int UserFieldNumber = 102;
        private bool user_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool User {
            get { return user_; }
            set {
                user_ = value;
            }
        }

        /// <summary>Field number for the "account" field.</summary>
        public const int AccountFieldNumber = 103;
        private bool account_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Account {
            get { return account_; }
            set {
                account_ = value;
            }
        }

        /// <summary>Field number for the "exchange" field.</summary>
        public const int ExchangeFieldNumber = 104;
        private bool exchange_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Exchange {
            get { return exchange_; }
            set {
                exchange_ = value;
            }
        }

        /// <summary>Field number for the "orders" field.</summary>
        public const int OrdersFieldNumber = 105;
        private bool orders_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Orders {
            get { return orders_; }
            set {
                orders_ = value;
            }
        }

        /// <summary>Field number for the "side" field.</summary>
        public const int SideFieldNumber = 106;
        private bool side_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Side {
            get { return side_; }
            set {
                side_ = value;
            }
        }

        /// <summary>Field number for the "status" field.</summary>
        public const int StatusFieldNumber = 107;
        private bool status_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Status {
            get { return status_; }
            set {
                status_ = value;
            }
        }

        /// <summary>Field number for the "price" field.</summary>
        public const int PriceFieldNumber = 108;
        private bool price_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Price {
            get { return price_; }
            set {
                price_ = value;
            }
        }

        /// <summary>Field number for the "quantity" field.</summary>
        public const int QuantityFieldNumber = 109;
        private bool quantity_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Quantity {
            get { return quantity_; }
            set {
                quantity_ = value;
            }
        }

        /// <summary>Field number for the "filled" field.</summary>
        public const int FilledFieldNumber = 110;
        private bool filled_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Filled {
            get { return filled_; }
            set {
                filled_ = value;
            }
        }

        /// <summary>Field number for the "averagePrice" field.</summary>
        public const int AveragePriceFieldNumber = 111;
        private bool averagePrice_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool AveragePrice {
            get { return averagePrice_; }
            set {
                averagePrice_ = value;
            }
        }

        /// <summary>Field number for the "flatOrderParams" field.</summary>
        public const int FlatOrderParamsFieldNumber = 112;
        private bool flatOrderParams_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool FlatOrderParams {
            get { return flatOrderParams_; }
            set {
                flatOrderParams_ = value;
            }
        }

        /// <summary>Field number for the "briribexOrder" field.</summary>
        public const int BriribexOrderFieldNumber = 113;
        private bool briribexOrder_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool BriribexOrder {
            get { return briribexOrder_; }
            set {
                briribexOrder_ = value;
            }
        }

        /// <summary>Field number for the "exchangeOrder" field.</summary>
        public const int ExchangeOrderFieldNumber = 114;
        private bool exchangeOrder_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool ExchangeOrder {
            get { return exchangeOrder_; }
            set {
                exchangeOrder_ = value;
            }
        }

        /// <summary>Field number for the "details" field.</summary>
        public const int DetailsFieldNumber = 115;
        private bool details_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Details {
            get { return details_; }
            set {
                details_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as ColumnOrder);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(ColumnOrder other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (Security != other.Security) return false;
            if (Time != other.Time) return false;
            if (User != other.User) return false;
            if (Account != other.Account) return false;
            if (Exchange != other.Exchange) return false;
            if (Orders != other.Orders) return false;
            if (Side != other.Side) return false;
            if (Status != other.Status) return false;
            if (Price != other.Price) return false;
            if (Quantity != other.Quantity) return false;
            if (Filled != other.Filled) return false;
            if (AveragePrice != other.AveragePrice) return false;
            if (FlatOrderParams != other.FlatOrderParams) return false;
            if (BriribexOrder != other.BriribexOrder) return false;
            if (ExchangeOrder != other.ExchangeOrder) return false;
            if (Details != other.Details) return false;
            return object.Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
            if (Security != false) hash ^= Security.GetHashCode();
            if (Time != false) hash ^= Time.GetHashCode();
            if (User != false) hash ^= User.GetHashCode();
            if (Account != false) hash ^= Account.GetHashCode();
            if (Exchange != false) hash ^= Exchange.GetHashCode();
            if (Orders != false) hash ^= Orders.GetHashCode();
            if (Side != false) hash ^= Side.GetHashCode();
            if (Status != false) hash ^= Status.GetHashCode();
            if (Price != false) hash ^= Price.GetHashCode();
            if (Quantity != false) hash ^= Quantity.GetHashCode();
            if (Filled != false) hash ^= Filled.GetHashCode();
            if (AveragePrice != false) hash ^= AveragePrice.GetHashCode();
            if (FlatOrderParams != false) hash ^= FlatOrderParams.GetHashCode();
            if (BriribexOrder != false) hash ^= BriribexOrder.GetHashCode();
            if (ExchangeOrder != false) hash ^= ExchangeOrder.GetHashCode();
            if (Details != false) hash ^= Details.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            if (Security != false) {
                output.WriteRawTag(160, 6);
                output.WriteBool(Security);
            }
            if (Time != false) {
                output.WriteRawTag(168, 6);
                output.WriteBool(Time);
            }
            if (User != false) {
                output.WriteRawTag(176, 6);
                output.WriteBool(User);
            }
            if (Account != false) {
                output.WriteRawTag(184, 6);
                output.WriteBool(Account);
            }
            if (Exchange != false) {
                output.WriteRawTag(192, 6);
                output.WriteBool(Exchange);
            }
            if (Orders != false) {
                output.WriteRawTag(200, 6);
                output.WriteBool(Orders);
            }
            if (Side != false) {
                output.WriteRawTag(208, 6);
                output.WriteBool(Side);
            }
            if (Status != false) {
                output.WriteRawTag(216, 6);
                output.WriteBool(Status);
            }
            if (Price != false) {
                output.WriteRawTag(224, 6);
                output.WriteBool(Price);
            }
            if (Quantity != false) {
                output.WriteRawTag(232, 6);
                output.WriteBool(Quantity);
            }
            if (Filled != false) {
                output.WriteRawTag(240, 6);
                output.WriteBool(Filled);
            }
            if (AveragePrice != false) {
                output.WriteRawTag(248, 6);
                output.WriteBool(AveragePrice);
            }
            if (FlatOrderParams != false) {
                output.WriteRawTag(128, 7);
                output.WriteBool(FlatOrderParams);
            }
            if (BriribexOrder != false) {
                output.WriteRawTag(136, 7);
                output.WriteBool(BriribexOrder);
            }
            if (ExchangeOrder != false) {
                output.WriteRawTag(144, 7);
                output.WriteBool(ExchangeOrder);
            }
            if (Details != false) {
                output.WriteRawTag(152, 7);
                output.WriteBool(Details);
            }
            if (_unknownFields != null) {
                _unknownFields.WriteTo(output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (Security != false) {
                size += 2 + 1;
            }
            if (Time != false) {
                size += 2 + 1;
            }
            if (User != false) {
                size += 2 + 1;
            }
            if (Account != false) {
                size += 2 + 1;
            }
            if (Exchange != false) {
                size += 2 + 1;
            }
            if (Orders != false) {
                size += 2 + 1;
            }
            if (Side != false) {
                size += 2 + 1;
            }
            if (Status != false) {
                size += 2 + 1;
            }
            if (Price != false) {
                size += 2 + 1;
            }
            if (Quantity != false) {
                size += 2 + 1;
            }
            if (Filled != false) {
                size += 2 + 1;
            }
            if (AveragePrice != false) {
                size += 2 + 1;
            }
            if (FlatOrderParams != false) {
                size += 2 + 1;
            }
            if (BriribexOrder != false) {
                size += 2 + 1;
            }
            if (ExchangeOrder != false) {
                size += 2 + 1;
            }
            if (Details != false) {
                size += 2 + 1;
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(ColumnOrder other) {
            if (other == null) {
                return;
            }
            if (other.Security != false) {
                Security = other.Security;
            }
            if (other.Time != false) {
                Time = other.Time;
            }
            if (other.User != false) {
                User = other.User;
            }
            if (other.Account != false) {
                Account = other.Account;
            }
            if (other.Exchange != false) {
                Exchange = other.Exchange;
            }
            if (other.Orders != false) {
                Orders = other.Orders;
            }
            if (other.Side != false) {
                Side = other.Side;
            }
            if (other.Status != false) {
                Status = other.Status;
            }
            if (other.Price != false) {
                Price = other.Price;
            }
            if (other.Quantity != false) {
                Quantity = other.Quantity;
            }
            if (other.Filled != false) {
                Filled = other.Filled;
            }
            if (other.AveragePrice != false) {
                AveragePrice = other.AveragePrice;
            }
            if (other.FlatOrderParams != false) {
                FlatOrderParams = other.FlatOrderParams;
            }
            if (other.BriribexOrder != false) {
                BriribexOrder = other.BriribexOrder;
            }
            if (other.ExchangeOrder != false) {
                ExchangeOrder = other.ExchangeOrder;
            }
            if (other.Details != false) {
                Details = other.Details;
            }
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                    default:
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 800: {
                        Security = input.ReadBool();
                        break;
                    }
                    case 808: {
                        Time = input.ReadBool();
                        break;
                    }
                    case 816: {
                        User = input.ReadBool();
                        break;
                    }
                    case 824: {
                        Account = input.ReadBool();
                        break;
                    }
                    case 832: {
                        Exchange = input.ReadBool();
                        break;
                    }
                    case 840: {
                        Orders = input.ReadBool();
                        break;
                    }
                    case 848: {
                        Side = input.ReadBool();
                        break;
                    }
                    case 856: {
                        Status = input.ReadBool();
                        break;
                    }
                    case 864: {
                        Price = input.ReadBool();
                        break;
                    }
                    case 872: {
                        Quantity = input.ReadBool();
                        break;
                    }
                    case 880: {
                        Filled = input.ReadBool();
                        break;
                    }
                    case 888: {
                        AveragePrice = input.ReadBool();
                        break;
                    }
                    case 896: {
                        FlatOrderParams = input.ReadBool();
                        break;
                    }
                    case 904: {
                        BriribexOrder = input.ReadBool();
                        break;
                    }
                    case 912: {
                        ExchangeOrder = input.ReadBool();
                        break;
                    }
                    case 920: {
                        Details = input.ReadBool();
                        break;
                    }
                }
            }
        }

        pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return Descriptor; } }
        public global::pelvario.ui.ColumnOrderImmutable immutable(){
          return new global::pelvario.ui.ColumnOrderImmutable(this);
        }
    }
    #endregion

}
namespace pelvario.ui {
    using pb = global::Google.Protobuf;
    using pbr = global::Google.Protobuf.Reflection;

    public readonly struct ValidationImmutable
        : briribex.api.IImmutableMessage {
      private readonly global::pelvario.ui.Validation _impl;
      public static pbr::MessageDescriptor Descriptor { get { return global::pelvario.ui.Validation.Descriptor; } }
      pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor { get { return global::pelvario.ui.Validation.Descriptor; } }
      public int CalculateSize() { return _impl.CalculateSize(); }
      public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }
      public ValidationImmutable(global::pelvario.ui.Validation src){
        if (src == null) throw new global::System.NullReferenceException("Validation");
        _impl = src.Clone();
      }
      private ValidationImmutable(global::pelvario.ui.Validation src, bool clone){
        if (src == null) throw new global::System.NullReferenceException("Validation");
        _impl = clone ? src.Clone() : src;
      }
      public global::pelvario.ui.Validation CloneToMutable() { return _impl.Clone(); }
      public static implicit operator global::pelvario.ui.ValidationImmutable? (global::pelvario.ui.Validation other) {
        if (other == null) { return null; }
        return new global::pelvario.ui.ValidationImmutable(other, false);
      }
      public override bool Equals(object other) {
        return other is global::pelvario.ui.ValidationImmutable other_imm && Equals(other_imm);
      }
      public bool Equals(global::pelvario.ui.ValidationImmutable other) {
        return _impl.Equals(other._impl);
      }
      public bool Equals(global::pelvario.ui.ValidationImmutable? other) {
        if (other == null) { return false; }
        return _impl.Equals(other.Value._impl);
      }
      public override int GetHashCode() { return _impl.GetHashCode(); }
      public override string ToString() {
        return _impl.ToString();
      }
      public static bool operator ==(global::pelvario.ui.ValidationImmutable left, global::pelvario.ui.ValidationImmutable right) {
        return object.Equals(left, right);
      }
      public static bool operator !=(global::pelvario.ui.ValidationImmutable left, global::pelvario.ui.ValidationImmutable right) {
        return !(left == right);
      }
      public string Pattern { get {
        return _impl.Pattern;
      } }
      public uint MaxLength { get {
        return _impl.MaxLength;
      } }
      public long MinValue { get {
        return _impl.MinValue;
      } }
      public long MaxValue { get {
        return _impl.MaxValue;
      } }
      public global::pelvario.ui.ValidationImmutable with(string pattern = null, uint? max_length = default, long? min_value = default, long? max_value = default){
        var result = new global::pelvario.ui.Validation{
          Pattern = pattern ?? _impl.Pattern, 
          MaxLength = max_length ?? _impl.MaxLength, 
          MinValue = min_value ?? _impl.MinValue, 
          MaxValue = max_value ?? _impl.MaxValue
        };
        return new global::pelvario.ui.ValidationImmutable(result, false);
      }
    }
}

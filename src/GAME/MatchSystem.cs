/*
 * Saves and restores a match in progress. The state is made up of SessionAssistant fields read and
 * written by name, plus two compressed strings: one for the board's slot contents and one for chip
 * movement IDs. SaveData either keeps the state in PlayerPrefs as base64 or sends it to the
 * server. Both LoadDataLocally and the GetDataMsg handler apply it through RestoreData. Each Get
 * method writes tokens in a fixed order that its matching Set method reads back by position, so
 * the two must change together.
 */
namespace GAME {
    [uFrame.Attributes.uFrameIdentifier( "aaead7bd-d2ec-4276-a62d-b60071265bf4" )]
    public class MatchSystem : MatchSystemBase {
        /// <summary>
        /// Every token, empty ones included, is followed by SEP, so the parsers find values by
        /// position rather than by searching.
        /// </summary>
        const string SEP = "|";
        private static MatchSystem _Instance;

        public void SaveData( bool locally ) {
            var dataNode = new TNet.DataNode();
            foreach( var fieldName in sessionFields ) {
                // Each session field becomes a child node named after the field, holding its
                // current value.
                dataNode.AddChild( fieldName, gf.GetFieldValue( SessionAssistant.main, fieldName ) );
            }
            dataNode.AddChild( ROOM.FIELD, GetField() );
            dataNode.AddChild( ROOM.IDS, GetMovementIDs() );

            if( locally ) {
                var stream = new System.IO.MemoryStream();
                dataNode.Write( new System.IO.BinaryWriter( stream ), true );
                // The binary node is stored as base64 because PlayerPrefs holds strings.
                UnityEngine.PlayerPrefs.SetString( "game_data", System.Convert.ToBase64String( stream.ToArray() ) );
            } else {
                CmdSystem.SendCmd( CustomPacketEnum.SaveDataCmd, () => new SaveDataCmd { node = dataNode } );
            }
        }
        public void LoadDataLocally() {
            var data = System.Convert.FromBase64String( UnityEngine.PlayerPrefs.GetString( "game_data" ) );
            var dataNode = TNet.DataNode.Read( data );
            RestoreData( dataNode );
        }
        protected override void MatchSystemGetDataMsgHandler( GetDataMsg data ) {
            RestoreData( data.node );
        }

        private void RestoreData( TNet.DataNode dataNode ) {
            foreach( var fieldName in sessionFields ) {
                // Children that are absent are skipped, so those session fields keep their current
                // values.
                var child = dataNode.GetChild( fieldName, false );
                if( child != null ) gf.SetFieldValue( SessionAssistant.main, fieldName, child.value );
            }
            var field = dataNode.GetChild<string>( ROOM.FIELD );
            if( !string.IsNullOrEmpty( field ) ) SetField( field );
            var ids = dataNode.GetChild<string>( ROOM.IDS );
            // The board is rebuilt before movement IDs are applied, because SetMovementIDs only
            // updates chips that already exist in slots.
            if( !string.IsNullOrEmpty( ids ) ) SetMovementIDs( ids );
        }

        /// <summary>
        /// Each entry must match a field name on SessionAssistant, since the values are read and
        /// written by name.
        /// </summary>
        private string[] sessionFields = { "movesCount", "swapEvent", "countOfEachTargetCount", "timeLeft", "eventCount", "score", "colorMask", "targetSugarDropsCount", "creatingSugarDropsCount", "isPlaying", "outOfLimit", "reachedTheTarget", "creatingSugarTask", "firstChipGeneration", "matchCount", "stars", "targetRoutineIsOver", "limitationRoutineIsOver" };

        public string GetField() {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            // The layout is the slot count, then x|y|block|[level|]jelly|[level|]jam|chip| for
            // each slot. Slot (3,2) with block Stone at level 1, no jelly, no jam and chip Red
            // becomes "3|2|Stone|1|||Red|".
            builder.Append( Slot.all.Count + SEP );
            foreach( var slot in Slot.all.Values ) {
                builder.Append( slot.coord.x + SEP );
                builder.Append( slot.coord.y + SEP );
                // A level is written only after a non-empty name, which is what the parser expects
                // when it reads a level only for a present name.
                if( slot.block ) {
                    builder.Append( slot.block.name + SEP );
                    builder.Append( slot.block.level + SEP );
                } else {
                    builder.Append( SEP );
                }
                if( slot.jelly ) {
                    builder.Append( slot.jelly.name + SEP );
                    builder.Append( slot.jelly.level + SEP );
                } else {
                    builder.Append( SEP );
                }
                builder.Append( ( slot.jam ? slot.jam.type : "" ) + SEP );
                builder.Append( ( slot.chip ? slot.chip.name : "" ) + SEP );
            }
            return Compression.CompressString( builder.ToString() );
        }
        public void SetField( string data ) {
            var tokens = Compression.DecompressString( data ).Split( SEP.ToCharArray() );
            string name;
            // level is not reset between slots, so an empty block or jelly name passes the last
            // parsed level on to SetBlock or SetJelly.
            int level = 0;
            int index = 0;
            var coord = new Berry.Utils.int2();
            int count = int.Parse( tokens[index++] );
            for( int i = 0; i < count; i++ ) {
                coord.x = int.Parse( tokens[index++] );
                coord.y = int.Parse( tokens[index++] );
                // A missing slot still consumes all its tokens, which keeps the following slots
                // aligned; only the slot updates are skipped.
                var slot = Slot.GetSlot( coord );
                name = tokens[index++];
                if( !string.IsNullOrEmpty( name ) ) {
                    level = int.Parse( tokens[index++] );
                }
                if( slot ) slot.SetBlock( name, level );

                name = tokens[index++];
                if( !string.IsNullOrEmpty( name ) ) {
                    level = int.Parse( tokens[index++] );
                }
                if( slot ) slot.SetJelly( name, level );

                name = tokens[index++];
                Jam.JamIt( slot, name );

                name = tokens[index++];
                if( slot ) slot.SetChip( name );
            }

            // Reshading runs once, after every slot has been rebuilt.
            SlotGravity.Reshading();
        }

        public string GetMovementIDs() {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            // The layout is lastMovementId|count| followed by x|y|id| for each slot, with 0 for
            // slots without a chip.
            builder.Append( SessionAssistant.main.lastMovementId + SEP );
            builder.Append( Slot.all.Count + SEP );
            foreach( var slot in Slot.all.Values ) {
                builder.Append( slot.coord.x + SEP );
                builder.Append( slot.coord.y + SEP );
                builder.Append( ( slot.chip ? slot.chip.movementID.ToString() : "0" ) + SEP );
            }
            return Compression.CompressString( builder.ToString() );
        }
        public void SetMovementIDs( string data ) {
            var tokens = Compression.DecompressString( data ).Split( SEP.ToCharArray() );
            int index = 0;
            SessionAssistant.main.lastMovementId = int.Parse( tokens[index++] );
            // The match ID counter restarts at 0 whenever movement IDs are restored.
            SessionAssistant.main.lastMatchID = 0;
            var coord = new Berry.Utils.int2();
            int count = int.Parse( tokens[index++] );
            for( int i = 0; i < count; i++ ) {
                coord.x = int.Parse( tokens[index++] );
                coord.y = int.Parse( tokens[index++] );
                var movementID = int.Parse( tokens[index++] );
                var slot = Slot.GetSlot( coord );
                // IDs for missing slots or empty slots are read and discarded.
                if( slot && slot.chip ) slot.chip.movementID = movementID;
            }
        }

        public MatchSystem() {
            Instance = this;
        }

        public static MatchSystem Instance {
            get { return _Instance; }
            set { _Instance = value; }
        }
    }
}

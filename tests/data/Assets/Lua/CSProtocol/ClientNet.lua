-- The tests' CSProtocol/ClientNet table: records what ClientNet calls back.
local ClientNet = { connected = 0, failed = 0, timers = 0, disconnected = 0, messages = {} }

function ClientNet:OnNetConnected() self.connected = self.connected + 1 end
function ClientNet:OnNetConnectFail() self.failed = self.failed + 1 end
function ClientNet:OnNetTimer() self.timers = self.timers + 1 end
function ClientNet:OnNetDisconnect() self.disconnected = self.disconnected + 1 end

-- msgBytes comes as a sequence of byte values; kept as a string
function ClientNet:OnProcessMessage(msgType, msgBytes)
    self.messages[#self.messages + 1] = { msgType, string.char(table.unpack(msgBytes)) }
end

-- connected, failed, timers, message count, type and body of message i, then disconnected
function ClientNet:State(i)
    local m = self.messages[i] or {}
    return self.connected, self.failed, self.timers, #self.messages, m[1], m[2], self.disconnected
end

return ClientNet

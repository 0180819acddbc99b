-- The tests' state that reaches C# objects without a wrap class: windows, server groups, the
-- version and the SDK's parameter maps.
StateBridge = {}

function StateBridge:OnEnter(state)
    self.window = luanet.import_type('UIManager').Instance:ShowWindow('UIBridgeWindow')
end

function StateBridge:HideWindow()
    luanet.import_type('UIManager').Instance:HideWindow('UIBridgeWindow')
end

-- "name ip:port" of each server group; connects to the chosen one
function StateBridge:Connect()
    local sdk = CalvotorManager.Instance
    local groups = {}
    for i, group in ipairs(sdk:GetServerArray()) do
        groups[i] = group.Name .. ' ' .. group.ServerIP .. ':' .. group.ServerPort
    end
    local chosen = sdk:GetChooseServerGroup()
    ClientNet.Instance:Init()
    ClientNet.Instance:SetServerInfo(chosen.ServerIP, chosen.ServerPort)
    ClientNet.Instance:Connect()
    local version = sdk.CurrentVersion
    return table.concat(groups, ','), version.MajorVersion .. '.' .. version.MinorVersion .. '.' .. version.RevisionVersion
end

function StateBridge:PayCallBack(retCode, paramMap)
    self.pay = { retCode, paramMap['product_id'], paramMap.cp_ext, paramMap['no such key'] }
end
